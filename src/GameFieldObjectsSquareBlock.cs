/*
 * Implements a 2x2 block of four random pieces that the player drags onto the grid. While
 * dragging, it maps every piece to the cell under it and checks that all four cells are on the
 * grid and empty. If they are, it shows ghost copies slid to where the pieces would stop and marks
 * the cells they pass as trail. On release, a valid block hands its pieces to the grid, where they
 * start moving, and destroys itself. An invalid block returns to the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameFieldObjectsSquareBlock : GameFieldObjectsBlockBase
{
    [SerializeField]
    BoxCollider boxCollider;
    [SerializeField]
    SpriteRenderer dropZoneSprite;
    [SerializeField]
    GameObject gameFieldObjectsFinalPositionContainer;

    /// <summary>
    /// Set by CalculateDropZone; true when every piece is over a grid cell, even an occupied one.
    /// </summary>
    bool blockFullyPlacedOnGameField;
    /// <summary>
    /// Holds the result of the last CheckDropPosition. On release it decides whether the block is
    /// placed, and it also drives the pieces' opacity.
    /// </summary>
    bool blockEnableDisableState = true;
    bool beginDrag;
    /// <summary>
    /// Set on pointer down to hold the block three cells above the cursor while it is dragged.
    /// </summary>
    Vector3 positionOffset = Vector3.zero;

    /// <summary>
    /// These three lists share indices: piece i, its ghost i and the cell i under the piece, which
    /// is (-1, -1) when the piece is off the grid.
    /// </summary>
    List<GameFieldObjectBase> gameFieldObjectsList = new List<GameFieldObjectBase>();
    List<GameFieldObjectBase> gameFieldObjectsFinalPositionPointerList = new List<GameFieldObjectBase>();
    List<Point> gameFieldObjectPointsList = new List<Point>();

    public override void Init()
    {
        GenerateGameFieldObjects();

        // The collider is 2 by 4 cells and spans from one cell below the center to three cells
        // above. That covers the 2x2 pieces and two more cell rows above them.
        boxCollider.size = new Vector3(GameFieldGrid.Instance.GetCellSize().x * 2, GameFieldGrid.Instance.GetCellSize().y * 4, 1);
        boxCollider.center = new Vector3(0, GameFieldGrid.Instance.GetCellSize().y, 0);

        // The drop-zone frame is scaled to cover 2 by 2 cells.
        dropZoneSprite.gameObject.transform.localScale = new Vector3(2f * GameFieldGrid.Instance.GetCellSize().x / dropZoneSprite.bounds.size.x, 2f * GameFieldGrid.Instance.GetCellSize().y / dropZoneSprite.bounds.size.y, gameObject.transform.localScale.z);
        dropZoneSprite.enabled = false;
        gameFieldObjectsFinalPositionContainer.SetActive(false);

        GameFieldObjectManager.Instance.SubscribeForUpdateCalls(this);
        ChangeSkin(PlayerProfile.GameSkinType, -1);
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        dropZoneSprite.sprite = Resources.Load<Sprite>("Textures/DropZoneFrame_" + skinType.ToString());
    }

    #region DragHandlers
    public override void OnBeginDrag(PointerEventData eventData)
    {

    }

    public override void OnDrag(PointerEventData eventData)
    {
        CalculateOnDragData(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {

    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        GameFieldObjectPanel.Instance.LockAnotherGameFieldObjectsBlocks(this);

        beginDrag = true;
        positionOffset = new Vector3(0, GameFieldGrid.Instance.GetCellSize().y * 3, 0);

        // Computing here means blockEnableDisableState matches the current position before any
        // release can happen.
        CalculateOnDragData(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        GameFieldObjectPanel.Instance.UnlockAnotherGameFieldObjectsBlocks(this);

        beginDrag = false;

        OnDrop();
    }
    #endregion

    private void CalculateOnDragData(PointerEventData eventData)
    {
        // The z value is the camera's distance to the z = 0 plane when the camera sits at negative
        // z, so the cursor point lands on that plane.
        Vector3 cursorPos = GameFieldCameraController.GameCamera.ScreenToWorldPoint(new Vector3(eventData.position.x, eventData.position.y, -GameFieldCameraController.GameCamera.transform.position.z));

        gameObject.transform.position = cursorPos + positionOffset;

        for (int i = 0; i < gameFieldObjectsList.Count; i++)
        {
            if (GameFieldGrid.Instance.PositionIsInGameFieldGrid(gameFieldObjectsList[i].gameObject.transform.position))
            {
                gameFieldObjectPointsList[i] = GameFieldGrid.Instance.WorldPositionToCellPosition(gameFieldObjectsList[i].gameObject.transform.position);
            }
            else
            {
                gameFieldObjectPointsList[i] = new Point(-1, -1);
            }
        }

        // The order matters: CheckDropPosition sets the ghost container's active state, and
        // CalculateGameFieldObjectsFinalPosition reads it.
        CheckDropPosition();
        CalculateDropZone();
        CalculateGameFieldObjectsFinalPosition();
    }

    public override void LockGameFieldObjectsBlock()
    {
        boxCollider.enabled = false;
        // A locked block can't be grabbed, and its pieces are dimmed to alpha 0.3.
        gameFieldObjectsList.ForEach(item => item.EnableFinalPositionPointerMode());
    }

    public override void UnlockGameFieldObjectsBlock()
    {
        boxCollider.enabled = true;
        gameFieldObjectsList.ForEach(item => item.EnableDisableGameFieldObject(true));
    }

    public override void UpdateCall()
    {
        // The base work, which is empty, runs only while dragging.
        if (!beginDrag)
        {
            return;
        }

        base.UpdateCall();
    }

    private void OnDrop()
    {
        // Clears the trail marks drawn by the preview.
        GameFieldGrid.Instance.SetNormalGameFieldGridCellsSpriteType();

        // This is true only when the last check found all four cells on the grid and empty.
        if (blockEnableDisableState)
        {
            AudioController.PlaySound(eSoundClip.InstalBlock);

            SetGameFieldObjectsOnGameField();

            // Unsubscribing first takes the block out of the update list before it is destroyed.
            GameFieldObjectManager.Instance.UnsubscribeForUpdateCalls(this);

            GameFieldObjectPanel.Instance.RemoveGameFieldObjectsBlock(this);

            Destroy(gameObject);
        }
        else
        {
            // The failure sound plays only when the block is over the grid but hits occupied
            // cells; releasing it off the grid makes no sound.
            if (blockFullyPlacedOnGameField)
            {
                AudioController.PlaySound(eSoundClip.CanNotInstal);
            }

            EnableDisableGameFieldObjectsFinalPositionContainer(false);
            EnableDisableBlock(true);

            dropZoneSprite.enabled = false;

            GameFieldObjectPanel.Instance.ReturnGameFieldObjectsBlock(this);
        }
    }

    private void SetGameFieldObjectsOnGameField()
    {
        // One level step is counted per placed block, not per piece.
        GameFieldManager.Instance.AddLevelStep();

        foreach (GameFieldObjectMovingInDirectionBase item in gameFieldObjectsList)
        {
            // Each piece takes the cell under its current world position. InitData moves it under
            // the grid container, so destroying the block afterwards leaves the pieces on the
            // field.
            Point position = GameFieldGrid.Instance.WorldPositionToCellPosition(item.gameObject.transform.position);

            item.InitData(position);     
        }

        // Clearing the list means later calls such as Lock or Unlock no longer reach the placed
        // pieces.
        gameFieldObjectsList.Clear();
    }

    protected Vector3 CalculateDropZone()
    {
        // The z value starts at -0.5, and x and y accumulate the cell centers.
        Vector3 result = new Vector3(0f, 0f, -0.5f);
        bool fullyPlacedOnGameField = true;

        for (int i = 0; i < gameFieldObjectPointsList.Count; i++)
        {
            if (gameFieldObjectPointsList[i] != new Point(-1, -1))
            {
                result += GameFieldGrid.Instance.CellPositionToWorldPosition(gameFieldObjectPointsList[i]);
            }
            else
            {
                fullyPlacedOnGameField = false;
                break;
            }
        }

        if (fullyPlacedOnGameField)
        {
            // This averages the cell centers. For example, cells at world (0,0), (1,0), (0,1) and
            // (1,1) give (0.5, 0.5). If any piece is off the grid the loop breaks, and the frame
            // keeps its last position.
            result = new Vector3(result.x / gameFieldObjectPointsList.Count, result.y / gameFieldObjectPointsList.Count, result.z);
            dropZoneSprite.gameObject.transform.position = result;
        }

        blockFullyPlacedOnGameField = fullyPlacedOnGameField;

        return result;
    }

    private void CheckDropPosition()
    {
        // canBePlaced only ever turns false, so after the loop it is true only if every cell is in
        // range and empty. The states set inside the loop end on that final result.
        bool canBePlaced = true;

        for (int i = 0; i < gameFieldObjectsList.Count; i++)
        {
            if (GameFieldGrid.Instance.PointIsInGridRange(gameFieldObjectPointsList[i]))
            {
                if (GameFieldGrid.Instance.GetGameFieldGridCell(gameFieldObjectPointsList[i], true).GameFieldObjectsOnCell.Count > 0)
                {
                    canBePlaced = false;
                }
            }
            else
            {
                canBePlaced = false;
            }

            EnableDisableGameFieldObjectsFinalPositionContainer(canBePlaced);
            EnableDisableBlock(canBePlaced);
        }
    }

    private void CalculateGameFieldObjectsFinalPosition()
    {
        GameFieldGrid.Instance.SetNormalGameFieldGridCellsSpriteType();

        if (gameFieldObjectsFinalPositionContainer.activeSelf)
        {
            List<Point> trailPoints = new List<Point>();

            for (int i = 0; i < gameFieldObjectsFinalPositionPointerList.Count; i++)
            {
                // Each ghost starts at its piece's drop cell, and that cell is recorded as trail.
                gameFieldObjectsFinalPositionPointerList[i].gameObject.transform.position = GameFieldGrid.Instance.CellPositionToWorldPosition(gameFieldObjectPointsList[i]);
                trailPoints.Add(gameFieldObjectPointsList[i]);
            }

            bool whileReloop = true;
            // Ghosts advance one cell at a time until a full pass moves none of them. A ghost may
            // move only onto a grid cell that is empty on the field and not taken by another
            // ghost. Because the pass repeats, a ghost blocked by another ghost gets a new try
            // once that ghost has moved on. For example, if ghost A sits behind ghost B in the
            // same direction and A is checked first, B slides away and A follows on the next pass.
            while (whileReloop)
            {
                whileReloop = false;

                for (int i = 0; i < gameFieldObjectsFinalPositionPointerList.Count; i++)
                {
                    bool reloop = true;
                    while (reloop)
                    {
                        reloop = false;
                        Point pointOfItem = GameFieldGrid.Instance.WorldPositionToCellPosition(gameFieldObjectsFinalPositionPointerList[i].gameObject.transform.position);

                        Point nextPosition = GameFieldGrid.Instance.GetNearPoint(pointOfItem, (gameFieldObjectsFinalPositionPointerList[i] as GameFieldObjectMovingInDirectionBase).directionOfTravel);

                        if (nextPosition != pointOfItem
                            && GameFieldGrid.Instance.GetGameFieldGridCell(nextPosition, false).GameFieldObjectsOnCell.Count == 0
                            && gameFieldObjectsFinalPositionPointerList.TrueForAll(item => GameFieldGrid.Instance.WorldPositionToCellPosition(item.gameObject.transform.position) != nextPosition))
                        {
                            whileReloop = true;
                            reloop = true;

                            gameFieldObjectsFinalPositionPointerList[i].gameObject.transform.position = GameFieldGrid.Instance.CellPositionToWorldPosition(nextPosition);
                            trailPoints.Add(nextPosition);
                        }
                    }
                }
            }

            // Every start cell and every cell passed gets the trail sprite.
            trailPoints.ForEach(item => GameFieldGrid.Instance.GetGameFieldGridCell(item, false).
            ChangeSpriteType(GameFieldGridCell.eGameFieldGridCellSpriteType.Trail));
        }
    }

    private void EnableDisableBlock(bool value)
    {
        // It acts only when the state changes, so being called once per piece each frame doesn't
        // re-tint the pieces.
        if (blockEnableDisableState != value)
        {
            gameFieldObjectsList.ForEach(item => item.EnableDisableGameFieldObject(value));
            blockEnableDisableState = value;
        }
    }

    private void EnableDisableGameFieldObjectsFinalPositionContainer(bool value)
    {
        if (gameFieldObjectsFinalPositionContainer.activeSelf != value)
        {
            gameFieldObjectsFinalPositionContainer.SetActive(value);
        }
    }

    private void GenerateGameFieldObjects()
    {
        // The offsets (±1, ±1) place the four pieces half a cell from the block center on each
        // axis, forming a 2x2 square.
        CreateGameFieldObject(new Point(1, 1));
        CreateGameFieldObject(new Point(1, -1));
        CreateGameFieldObject(new Point(-1, 1));
        CreateGameFieldObject(new Point(-1, -1));
    }

    private void CreateGameFieldObject(Point offset)
    {
        GameFieldObjectMovingInDirectionBase item = null;

        // A value below 1.5 gives a booster bomb, below 3 a rainbow arrow, and anything else a
        // plain arrow: about 1.5%, 1.5% and 97%. For example, 2.1 gives a rainbow arrow.
        float itemValue = Random.Range(0f, 100f);

        if (itemValue < 1.5f)
        {
            item = GameFieldObjectManager.Instance.CreateRandomGameFieldBoosterBomb();
        }
        else if (itemValue < 3f)
        {
            item = GameFieldObjectManager.Instance.CreateRandomGameFieldArrowRainbow();
        }
        else
        {
            item = GameFieldObjectManager.Instance.CreateRandomGameFieldArrow();
        }

        item.gameObject.transform.SetParent(gameObject.transform);
        item.gameObject.transform.localPosition = CalculateGameFieldObjectPosition(offset);

        gameFieldObjectsList.Add(item);
        // The starting cell is added here so its index matches the piece's index in the list.
        gameFieldObjectPointsList.Add(GameFieldGrid.Instance.WorldPositionToCellPosition(item.gameObject.transform.position));

        CreateGameFieldObjectFinalPositionPointer(item);
    }

    /// <summary>
    /// Makes a matching ghost for the preview; each piece must be an arrow or a bomb, otherwise
    /// finalPositionPointer stays null.
    /// </summary>
    private void CreateGameFieldObjectFinalPositionPointer(GameFieldObjectMovingInDirectionBase gameFieldObject)
    {
        GameFieldObjectMovingInDirectionBase finalPositionPointer = null;

        if (gameFieldObject is GameFieldArrow)
        {
            // The ghost copies the piece's direction and, for an arrow, its color.
            finalPositionPointer = GameFieldObjectManager.Instance.CreateGameFieldArrow(gameFieldObject.directionOfTravel, (gameFieldObject as GameFieldArrow).arrowColor);
        }

        if (gameFieldObject is GameFieldBoosterBomb)
        {
            finalPositionPointer = GameFieldObjectManager.Instance.CreateGameFieldBoosterBomb(gameFieldObject.directionOfTravel);
        }

        finalPositionPointer.gameObject.transform.SetParent(gameFieldObjectsFinalPositionContainer.transform);
        finalPositionPointer.EnableFinalPositionPointerMode();

        gameFieldObjectsFinalPositionPointerList.Add(finalPositionPointer);
    }
}
