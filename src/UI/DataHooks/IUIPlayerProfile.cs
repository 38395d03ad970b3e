/*
 * A profile summary for the UI, with level progress as a float and a Unity Texture2D avatar.
 */
namespace Game.Common.UI.DataHooks
{
    using UnityEngine;

    public interface IUIPlayerProfile
    {
        string Name { get; }
        int Level { get; }
        float PercentToNextLevel { get; }
        Texture2D Avatar { get; }
    }
}
