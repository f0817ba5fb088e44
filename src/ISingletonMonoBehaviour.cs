/// <summary>
/// Contract that exposes one read-only boolean property, isSingletonObject.
/// </summary>
interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
