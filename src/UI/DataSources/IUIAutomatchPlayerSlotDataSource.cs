/*
 * Automatch slot data as the UI sees it. Slots are filled into a collection the caller owns, and
 * changes arrive through OnMatchPlayerSlotChanged. Register and UnRegister form a pair. KickPlayer
 * takes a raw ulong, while the ready-state and promotion calls take a NetworkPlayerID.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Core.Collections;
    using Carbon.Network;
    using Game.Common.UI.DataHooks;

    public interface IUIAutomatchPlayerSlotDataSource : IUIDataSource
    {
        event MatchPlayerSlotChangedHandler OnMatchPlayerSlotChanged;

        bool GetMatchPlayerSlots(Collection<MatchPlayerSlotData> outMatchPlayerSlots);
        bool SetPlayerReady(NetworkPlayerID playerID, bool isReady);
        bool IsLocalPlayerReady();

        void InitializeDefaultSlot();
        void ClearMatchPlayerSlots();

        bool IsLocalPlayerHost();
        void KickPlayer(ulong playerID);

        void Register();
        void UnRegister();

        void PromoteToHost(NetworkPlayerID playerID);

        int GetHighestMMRByName(string name);
    }
}
