/// <summary>
/// Contract for objects driven by an external LateUpdateCall hook.
/// </summary>
public interface IGameFieldObjectLateUpdateCall
{
    void LateUpdateCall();
}
