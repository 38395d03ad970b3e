/*
 * Defines the search states and the contract a UI uses to find, list and join online matches,
 * including automatch and its prepare lobby. Work starts with RefreshMatchList or Automatch.
 * Progress is followed through OnSearchStateChanged and the SearchState property. Results are
 * copied into the caller's own collection by GetMatchList, and join outcomes arrive through the
 * join and error events. Prepare-lobby events are subscribed and released by a paired register and
 * unregister call.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Core.Collections;
    using Carbon.Online.MatchMaking;
    using Game.Common.Services;
    using Game.Common.UI.DataHooks;

    /// <summary>
    /// The match-list states and the automatch states share this one enum, so a listener sees both
    /// flows through one event.
    /// </summary>
    public enum SearchState
    {
        Idle,
        Searching,
        RequestingMatchList,
        MatchListAvailable,
        MatchListEmpty,
        FoundMatch,
        NoMatchFound,
        Error
    }

    /// <summary>
    /// Receives both the old and the new state, so a listener can react to a specific transition
    /// and not only to the current value.
    /// </summary>
    public delegate void SearchStateChangedHandler( SearchState previousState, SearchState newState );
    public delegate void JoinMatchHandler( ILobbyBeacon lobbyBeacon );
    public delegate void JoinMatchErrorHandler();
    public delegate void LoadingMatchErrorHandler();
    public delegate void JoinInvitedMatchHandler( ILobbyBeacon lobbyBeacon );

    public interface IUIMatchSearchDataSource : IUIDataSource
    {
        event SearchStateChangedHandler OnSearchStateChanged;
        event ReceiveFriendInviteHandler OnReceiveFriendInvited;
        event AutomacthLobbyChangedHandler OnAutomacthLobbyChanged;
        event AutomatchStartHandler OnAutomatchStart;
        event JoinMatchHandler OnJoinMatch;
        event JoinInvitedMatchHandler OnJoinInvitedCustomMatch;
        event JoinMatchErrorHandler OnJoinMatchError;
        event LoadingMatchErrorHandler OnLoadingMatchError;
        SearchState SearchState { get; }
        void SetIdle();
        void RefreshMatchList( string playlist );
        void Automatch( string gameMode, MatchType automatchType );
        void InviteFriend();
        /// <summary>
        /// Copies the current match list into a collection the caller owns.
        /// </summary>
        void GetMatchList( Collection< IMatchInfo > matches );
        string EnterAutomatchLobby();
        void ClearMatchList();
        void CancelMatchListRefresh();
        void CancelSearch();
        void ExitSearch();
        void LeaveAutomatchPrepareLobby();
        IAutomatchLobby GetAutomatchPrepareLobby();
        void SelectedMatchMode( string searchMode );
        bool IsSearchModeSelected( string searchMode );
        int GetPrepareLobbyMembersNum();
        /// <summary>
        /// Paired with UnRegisterPrepareLobbyEvent, which releases what this call registers.
        /// </summary>
        void RegisterPrepareLobbyEvent();
        void UnRegisterPrepareLobbyEvent();
        bool GetLobbyDetails (string lobbyID);
    }
}
