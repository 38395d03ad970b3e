/*
 * A read-only view of one campaign mission for the UI: map Suid, display text, status flags, act
 * and index position, and three icon descriptors. The status flags are separate bools, so nothing
 * here stops several of them being true at once.
 */
namespace Game.Common.UI.DataHooks
{
    using Carbon.Attributes;

    public interface ICampaignMission
    {
        Suid Map { get; }
        string DisplayName { get; }
        string Description { get; }
        bool Available { get; }
        bool Completed { get; }
        bool Locked { get; }
        bool Next { get; }
        bool HasSave { get; }
        int MissionAct { get; }
        int MissionIndex { get; }
        StreamableAssetDescriptor IconPrimary { get; }
        StreamableAssetDescriptor IconSecondary { get; }
        StreamableAssetDescriptor IconTertiary { get; }
    }
}
