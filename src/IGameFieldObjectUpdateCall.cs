/// <summary>
/// Contract for objects driven by an external UpdateCall hook.
/// </summary>
public interface IGameFieldObjectUpdateCall
{
    void UpdateCall();
}
