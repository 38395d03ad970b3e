// Stand-in for the Carbon engine's presentation, UI and audio contracts
// (Carbon.Presentation.Data, Carbon.UI.Unity, Carbon.Audio, Carbon.Audio.Unity) and for UnityEngine.
using System;
using System.IO;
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

namespace UnityEngine
{
    public class Texture2D
    {
    }

    public static class Application
    {
        /// <summary>A per-user folder for the game's data; its host may point it elsewhere.</summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Crossfire Legion");
    }
}
