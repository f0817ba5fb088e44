/// <summary>
/// Manager base that adds nothing to IUpdateObject's flag and UpdateEx.
/// </summary>
public abstract class IManager : IUpdateObject
{
    protected IManager()
    { }
}
