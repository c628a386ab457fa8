/*
 * Provides the base for draggable blocks of pieces. It receives pointer and drag events, can be
 * locked while another block is being dragged, and offers a helper that places a piece inside the
 * block from a cell offset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class GameFieldObjectsBlockBase : MonoBehaviour_ChangeSkin, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerUpHandler, IPointerDownHandler, IGameFieldObjectUpdateCall
{
    public abstract void Init();
    public abstract void OnBeginDrag(PointerEventData eventData);
    public abstract void OnDrag(PointerEventData data);
    public abstract void OnEndDrag(PointerEventData eventData);
    public abstract void OnPointerDown(PointerEventData data);
    public abstract void OnPointerUp(PointerEventData data);
    public abstract void LockGameFieldObjectsBlock();
    public abstract void UnlockGameFieldObjectsBlock();

    public virtual void UpdateCall()
    {

    }

    protected virtual Vector3 CalculateGameFieldObjectPosition(Point offset)
    {
        // Offsets are cell indices around the block's center, with no zero row or column. A zero
        // is logged, but the calculation still runs.
        if (offset.x == 0 || offset.y == 0)
        {
            Debug.LogError("[GameFieldObjectsBlockBase:CalculateGameFieldObjectPosition]: Invalid offset: " + offset.ToString());
        }

        Vector3 result = Vector3.zero;

        result.z = -1f;
        // An offset of 1 is half a cell from the center, and each further step adds one cell. With
        // a cell width of 2, x offset 1 gives 1, and x offset -2 gives -(1 + 2) = -3.
        result.x = Mathf.Sign(offset.x) * (GameFieldGrid.Instance.GetCellSize().x / 2f + (Mathf.Abs(offset.x) - 1) * GameFieldGrid.Instance.GetCellSize().x);
        result.y = Mathf.Sign(offset.y) * (GameFieldGrid.Instance.GetCellSize().y / 2f + (Mathf.Abs(offset.y) - 1) * GameFieldGrid.Instance.GetCellSize().y);

        return result;
    }
}
