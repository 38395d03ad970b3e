/*
 * Base for the match lobby slot data source: derived classes read and change slots, ready state,
 * teams and AI loadouts. They pass each changed slot to the UI through OnMatchPlayerSlotChanged,
 * which is raised only when a listener is attached.
 */
using Carbon.Core.Collections;
using Carbon.Network;
using Carbon.Simulation.Data;
using Game.Common.UI.DataHooks;

namespace Game.Common.UI
{
    public abstract class UIMatchPlayerSlotDataSourceBase : UIDataSourceBase, Game.Common.UI.DataSources.IUIMatchPlayerSlotDataSource
    {
        public event Game.Common.UI.DataSources.MatchPlayerSlotChangedHandler OnMatchPlayerSlotChanged;

        protected void NotifyMatchPlayerSlotChanged(MatchPlayerSlotData slot)
        {
            if (OnMatchPlayerSlotChanged != null)
            {
                OnMatchPlayerSlotChanged(slot);
            }
        }

        /// <summary>
        /// Slot data is written into the caller's collection rather than returned. This method and
        /// SetPlayerReady return bool, while the slot-changing methods below return nothing.
        /// </summary>
        public abstract bool GetMatchPlayerSlots(IMatch match, Collection<MatchPlayerSlotData> outMatchPlayerSlots);
        public abstract bool SetPlayerReady(IMatch match, NetworkPlayerID playerID, bool isReady);
        public abstract bool IsLocalPlayerReady();
        public abstract void AddAIToPlayerSlot(int slotID, int difficulty, PlayerLoadoutRoster loadout);
        public abstract void ResetPlayerLoadout(int slotID);
        public abstract void SwapLocalPlayerTeam();
        public abstract void SwapLocalPlayerSlot(int desiredSlotID);
        public abstract bool UsingFlexibleTeams();
        public abstract int NumberPossibleTeams();
        public abstract void ChangeTeam(int slotID, int desiredTeamID);
    }
}
