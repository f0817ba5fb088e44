/// <summary>
/// Base for objects driven through UpdateEx(deltaTime), with an overridable Enabled flag that
/// starts true.
/// </summary>
public abstract class IUpdateObject
{
    protected IUpdateObject()
    { }

    protected bool _Enabled = true;
    public virtual bool Enabled
    {
        set { _Enabled = value; }
        get { return _Enabled; }
    }

    public abstract void UpdateEx(float deltaTime);
}
