/// <summary>
/// Contract for types that expose a parameterless Release method.
/// </summary>
public interface IRelease
{
    void Release();
}
