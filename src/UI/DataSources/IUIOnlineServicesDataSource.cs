/*
 * Exposes online-services initialization status, a settable callback for finished initialization,
 * and the server time.
 */
namespace Game.Common.UI.DataSources
{
    using System;

    public delegate void ReceiveNewChatMessage(IChatMessage message);

    public interface IUIOnlineServicesDataSource : IUIDataSource
    {
        Action OnFinishedInitialization { get; set; }

        bool IsInitializedProperly { get; }
        bool FinishedInitialization { get; }

        uint ServerTime();
    }
}
