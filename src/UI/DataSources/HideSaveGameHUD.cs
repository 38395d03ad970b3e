/*
 * Parameterless delegate, so its handlers receive the signal with no further context.
 */
namespace Game.Common.UI.DataSources
{
    public delegate void HideSaveGameHUD();
}
