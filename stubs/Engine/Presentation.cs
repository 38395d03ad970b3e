// Stand-in for the Carbon engine's presentation, UI and audio contracts
// (Carbon.Presentation.Data, Carbon.UI.Unity, Carbon.Audio, Carbon.Audio.Unity).
using Carbon.Attributes;

namespace Carbon.Presentation.Data
{
    public enum UnitUpgradeStatType
    {
    }

    public enum EntityCapability
    {
    }

    public class EntityCapabilityAttributes : ObjectBase
    {
    }
}

namespace Carbon.UI.Unity
{
    public interface IUIDataProvider<T>
    {
    }
}

namespace Carbon.Audio
{
    public interface IAudioObject
    {
    }

    public interface IAudioService
    {
    }

    public struct AudioTag
    {
    }
}

namespace Carbon.Audio.Unity
{
    public struct WwiseObjectIDWrapper
    {
    }
}
