using UnityEngine;

namespace InGame
{
    /// <summary>
    /// RPG_BgPlayerEditorTest
    /// </summary>
    [ExecuteInEditMode]
    public class RPG_BgPlayerEditorTest : RPG_BgPlayer 
    {
    }
}
