/*
 * Chat for the UI. Messages go out through SendMessage, or as ability-state messages built from an
 * ability, its remaining cooldown and a disabled flag; incoming messages arrive through
 * OnReceiveNewChatMessage. The GetLocalized methods return labels for open and closed states and
 * for player relations.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Simulation.Data;

    public interface IUIChatDataSource : IUIDataSource
    {
        event ReceiveNewChatMessage OnReceiveNewChatMessage;
        event ClearChatChannel OnClearChatChannel;

        void SendMessage(IChatMessage message);
        void SendAbilityStateChatMessage(AbilityAttributes ability, float cooldownRemaining, bool disabled);
        string GetLocalizedClosedString();
        string GetLocalizedOpenString();
        string GetLocalizedLocalPlayerString();
        string GetLocalizedHostilePlayerString();
        string GetLocalizedAlliedPlayerString();
        
        void ClearChatChannel();
    }
}
