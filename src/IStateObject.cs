/// <summary>
/// An object that StateManager tells about each change of the fishing state while it is enabled.
/// </summary>
public interface IStateObject
{
    bool Enabled { get; }
    void ChangeState(eState state);
}
