/// <summary>
/// Updatable base whose subclasses must switch scenes by string id.
/// </summary>
public abstract class IScene : IUpdateObject
{
    public abstract void ChangeScene(string id);

    protected IScene()
    { }
}
