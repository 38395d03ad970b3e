/*
 * Declares mission delegates: a parameterless selection change, and a save-status change carrying
 * a map Suid and a difficulty string.
 */
namespace Game.Common.Services
{
    using Carbon.Attributes;

    public delegate void SelectedMissionChanged();
    public delegate void MissionSaveStatusChanged(Suid missionMapId, string difficulty);
}
