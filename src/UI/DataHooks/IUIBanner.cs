/*
 * Banner content: header and body text, an int animation state, a float duration and a hint flag.
 */
namespace Game.Common.UI.DataHooks
{
    public interface IUIBanner
    {
        string Header { get; }
        string Body { get; }
        int AnimationState { get; }
        float Duration { get; }
        bool IsHint { get; }
    }
}
