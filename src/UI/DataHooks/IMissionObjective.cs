/*
 * An objective tree for the UI. Each objective carries its visibility, an optional flag, an icon,
 * text and an ObjectiveState, and can nest further objectives through SubObjectives.
 */
namespace Game.Common.UI.DataHooks
{
    using Carbon.Core.Collections;
    using Carbon.Attributes;

    public enum ObjectiveState { Inactive, Active, Complete, Failed }

    public interface IMissionObjective
    {
        string ID { get; }
        bool IsVisible { get; }
        bool IsOptional { get; }
        StreamableAssetDescriptor Icon { get; }
        string ObjectiveText { get; }
        ObjectiveState ObjectiveState { get; }
        Collection<IMissionObjective> SubObjectives { get; }
    }
}
