/*
 * Provides the common base for objects that sit on a grid cell. It holds the cell position and an
 * availability flag. Sizing, per-update work and the enabled look are left to subclasses, and
 * match, blow-up and preview mode default to doing nothing.
 */
using UnityEngine;

public abstract class GameFieldObjectBase : MonoBehaviour_ChangeSkin, IGameFieldObjectUpdateCall
{
    protected Point cellPosition;
    protected bool isAvailable = true;

    public abstract void SetCellSize(Vector2 size);
    public abstract void UpdateCall();
    public abstract void EnableDisableGameFieldObject(bool value);

    public virtual bool IsAvailable()
    {
        return isAvailable;
    }
    public virtual Point GetPosition()
    {
        return cellPosition;
    }

    public virtual void EnableFinalPositionPointerMode()
    {

    }

    public virtual void MatchGameFieldObject()
    {

    }

    public virtual void BlowUpGameFieldObject()
    {

    }
}
