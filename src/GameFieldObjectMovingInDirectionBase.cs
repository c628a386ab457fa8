/*
 * Implements grid movement for arrows and bombs. On each update an available object either slides
 * toward the cell it has claimed or checks the neighbouring cell in its direction. It claims that
 * cell when it is empty or held only by objects moving the same way, and stops when blocked. While
 * between cells it holds both cells. Placement, movement and removal each report a start and an
 * end to the manager through StartActivity and EndingActivity calls.
 */
using DG.Tweening;
using UnityEngine;

public abstract class GameFieldObjectMovingInDirectionBase : GameFieldObjectBase
{
    [SerializeField]
    protected SpriteRenderer gameFieldObjectSpriteRenderer;
    [SerializeField]
    protected Animation animation;

    public bool isMoving;
    protected bool betweenCells;
    /// <summary>
    /// This is true from placement until the first UpdateCall, which ends the activity that
    /// InitData started.
    /// </summary>
    protected bool justSetted = true;
    /// <summary>
    /// This equals cellPosition except while the object is between two cells.
    /// </summary>
    protected Point nextCellPosition;

    /// <summary>
    /// Speed in world units per second.
    /// </summary>
    protected const float gameFieldObjectMoveSpeed = 20f;

    public GameFieldObjectDirectionOfMoving directionOfTravel;


    public virtual void InitData(Point CellPosition)
    {
        // Registers the object for update calls, places it at its cell's world position under the
        // grid container and claims the cell. The first UpdateCall ends the activity started here.
        GameFieldObjectManager.Instance.SubscribeForUpdateCalls(this);

        cellPosition = CellPosition;
        nextCellPosition = CellPosition;

        gameObject.transform.SetParent(GameFieldGrid.Instance.gameFieldGridObjectsContainer);
        gameObject.transform.position = GameFieldGrid.Instance.CellPositionToWorldPosition(cellPosition);

        GameFieldGrid.Instance.GetGameFieldGridCell(cellPosition, true).OccupyCell(this);

        justSetted = true;
        GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);
    }

    public override void SetCellSize(Vector2 size)
    {
        // Scales the object so the sprite's bounds match the cell. For example, at scale 1 a
        // sprite 0.5 wide in a cell 1 wide gets an x scale of 2.
        gameObject.transform.localScale = new Vector3(
            size.x / gameFieldObjectSpriteRenderer.bounds.size.x,
            size.y / gameFieldObjectSpriteRenderer.bounds.size.y,
            gameObject.transform.localScale.z);
    }

    protected virtual void DestroyGameFieldObject()
    {
        // Both the current cell and the next cell are freed; they are the same cell unless the
        // object is between cells.
        GameFieldObjectManager.Instance.EndingActivityOfGameFieldObject(this, true);

        GameFieldObjectManager.Instance.UnsubscribeForUpdateCalls(this);

        GameFieldGrid.Instance.GetGameFieldGridCell(cellPosition, true).FreeCell(this);
        GameFieldGrid.Instance.GetGameFieldGridCell(nextCellPosition, true).FreeCell(this);

        Object.Destroy(gameObject);
    }

    public override void MatchGameFieldObject()
    {
        // Subclasses that don't override this vanish at once, with no animation.
        isAvailable = false;
        GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);

        DestroyGameFieldObject();
    }

    public override void BlowUpGameFieldObject()
    {
        isAvailable = false;
        GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);

        DestroyGameFieldObject();
    }

    protected virtual void StartMoving()
    {
        if (isMoving == false)
        {
            isMoving = true;
            GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);
        }
    }

    protected virtual void EndMoving()
    {
        if (isMoving == true)
        {
            isMoving = false;

            // The animation name is built from the direction's enum name. The empty
            // DOVirtual.Float tween only waits 0.6 s before OnEndEndMovingAnimation runs.
            animation.Play("ArrowCollision" + directionOfTravel.ToString() + "Animation");
            DOVirtual.Float(0, 1f, 0.6f, (value) =>
            {
            }).OnComplete(() =>
            {
                OnEndEndMovingAnimation();
            });
        }
    }

    protected virtual void OnEndEndMovingAnimation()
    {
        // Undoes any scale and offset that the collision animation left on the sprite child, then
        // ends the movement activity begun in StartMoving.
        gameFieldObjectSpriteRenderer.gameObject.transform.localScale = Vector3.one;
        gameFieldObjectSpriteRenderer.gameObject.transform.localPosition = Vector3.zero;

        GameFieldObjectManager.Instance.EndingActivityOfGameFieldObject(this, false);
    }

    protected virtual void OccupyNextCell(Point nextPosition)
    {
        nextCellPosition = nextPosition;
        betweenCells = true;

        GameFieldGrid.Instance.GetGameFieldGridCell(nextPosition, true).OccupyCell(this);
    }

    protected virtual void FreePreviousCell(Point prevPosition)
    {
        // This runs when the object arrives, and the claimed cell becomes the current cell.
        cellPosition = nextCellPosition;
        betweenCells = false;

        GameFieldGrid.Instance.GetGameFieldGridCell(prevPosition, true).FreeCell(this);
    }

    public override void UpdateCall()
    {
        if (justSetted == true)
        {
            GameFieldObjectManager.Instance.EndingActivityOfGameFieldObject(this, false);
            justSetted = false;
        }
        // Unavailable objects stop moving, but the first-update activity end above still runs.
        if (!IsAvailable())
        {
            return;
        }

        MotionControl(Time.deltaTime);
    }

    protected virtual void MotionControl(float deltaTime)
    {
        if (isMoving == true && betweenCells == true)
        {
            // Steps shorter than 0.001 units (deltaTime under 0.00005 s) are skipped, which also
            // ends the recursion through MoveGameFieldObject.
            if (deltaTime * gameFieldObjectMoveSpeed >= 0.001f)
            {
                MoveGameFieldObject(deltaTime);
            }
        }
        else
        {
            // When GetNearPoint returns the same point there is no neighbour in that direction, so
            // the object stops.
            Point nextPosition = GameFieldGrid.Instance.GetNearPoint(cellPosition, directionOfTravel);
            if (nextPosition != cellPosition)
            {
                bool canMoving = false;

                var nextCell = GameFieldGrid.Instance.GetGameFieldGridCell(nextPosition, true);

                if (nextCell.GameFieldObjectsOnCell.Count == 0)
                {
                    canMoving = true;
                }
                // An occupied cell may still be entered if every occupant is moving in this same
                // direction. This lets a line of pieces advance together instead of stopping
                // behind each other.
                if (nextCell.GameFieldObjectsOnCell.Count > 0 && nextCell.GameFieldObjectsOnCell.TrueForAll(item => (item is GameFieldObjectMovingInDirectionBase && (item as GameFieldObjectMovingInDirectionBase).isMoving == true && (item as GameFieldObjectMovingInDirectionBase).directionOfTravel == directionOfTravel)))
                {
                    canMoving = true;
                }

                if (canMoving)
                {
                    OccupyNextCell(nextPosition);
                    StartMoving();
                    // The rest of this frame's time is spent moving into the cell just claimed.
                    if (deltaTime * gameFieldObjectMoveSpeed >= 0.001f)
                    {
                        MotionControl(deltaTime);
                    }
                }
                else
                {
                    EndMoving();
                }
            }
            else
            {
                EndMoving();
            }
        }
    }

    protected virtual void MoveGameFieldObject(float deltaTime)
    {
        Vector3 currentPosition = gameObject.transform.position.ToXYVector3();
        Vector3 toPosition = GameFieldGrid.Instance.CellPositionToWorldPosition(nextCellPosition);

        gameObject.transform.position = Vector3.MoveTowards(currentPosition, toPosition,
            gameFieldObjectMoveSpeed * deltaTime);

        // This is the time left after arriving. With deltaTime 0.05 the step is 1 unit; if the
        // target is 0.6 units away, (1 - 0.6) / 20 = 0.02 s remains. That time is passed on to
        // MotionControl, so the speed stays constant across cell boundaries. When the target is
        // not reached the value is negative, and it goes unused because the arrival check fails.
        float remainDeltaTime = (gameFieldObjectMoveSpeed * deltaTime - Vector3.Distance(currentPosition, toPosition)) / gameFieldObjectMoveSpeed;

        if (Vector3.Distance(gameObject.transform.position.ToXYVector3(), GameFieldGrid.Instance.CellPositionToWorldPosition(nextCellPosition)) < 0.001f)
        {
            FreePreviousCell(cellPosition);
            MotionControl(remainDeltaTime);
        }
    }

    public override void EnableDisableGameFieldObject(bool value)
    {
        if (value)
        {
            // An enabled object has alpha 1 and a disabled one has alpha 0.5.
            gameFieldObjectSpriteRenderer.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            gameFieldObjectSpriteRenderer.color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    public override void EnableFinalPositionPointerMode()
    {
        // Preview ghosts and locked pieces are drawn at alpha 0.3.
        gameFieldObjectSpriteRenderer.color = new Color(1f, 1f, 1f, 0.3f);
    }
}
