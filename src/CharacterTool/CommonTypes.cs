/*
 * Declares small enums: an event data kind, tile flags whose values are single bits (1<<24, 1<<25,
 * 1<<26) so they combine with OR, and an object type.
 */
namespace CharacterTool
{
    [System.Serializable]
    public enum EventDataType : int
    {
        Default = 0,
        Animation = 1,
    }
}

[System.FlagsAttribute()]
public enum tk2dTileFlags : int
{
    None = 0,
    FlipX = 16777216,
    FlipY = 33554432,
    Rot90 = 67108864,
}

namespace DustinHorne.Json.Examples
{
    public enum JNObjectType
    {
        BaseClass,
        SubClass
    };
}
