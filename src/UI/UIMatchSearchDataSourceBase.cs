/*
 * Base for the match search data source. Concrete classes supply match listing, automatch and
 * prepare-lobby handling. This class tracks the current SearchState, which starts as Idle, and
 * raises events through protected Notify methods. NotifySearchStateChanged is the path that both
 * changes the state and tells listeners, passing them the old and new values.
 */
using Carbon.Core.Collections;
using Carbon.Online.MatchMaking;
using Game.Common.UI.DataHooks;
using Game.Common.UI.DataSources;
using System;
using Game.Common.Services;

namespace Game.Common.UI
{
  /// <summary>
  /// Provides abstract functionality for the ui matchmode to be able to:
  /// navigate to the region, matchmode and playlist selection screen.
  /// as well as joining games.
  /// </summary>
  public abstract class UIMatchSearchDataSourceBase
    : UIDataSourceBase, IUIMatchSearchDataSource
  {
    public event SearchStateChangedHandler OnSearchStateChanged;
    public event AutomacthLobbyChangedHandler OnAutomacthLobbyChanged;
    public event AutomatchStartHandler OnAutomatchStart;
    public event ReceiveFriendInviteHandler OnReceiveFriendInvited;
    public event JoinMatchHandler OnJoinMatch;
    public event JoinInvitedMatchHandler OnJoinInvitedCustomMatch;
    public event JoinMatchErrorHandler OnJoinMatchError;
    public event LoadingMatchErrorHandler OnLoadingMatchError;

    public abstract void RefreshMatchList(string playlist);
    public abstract void Automatch(string playlist, MatchType automatchType);
    public abstract void GetMatchList(Collection<IMatchInfo> matches);
    public abstract string EnterAutomatchLobby();
    public abstract void ClearMatchList();
    public abstract void CancelMatchListRefresh();


    // Search state events and properties
    public SearchState SearchState { get { return mCurrentSearchState; } }
    public abstract void CancelSearch();
    public abstract IAutomatchLobby GetAutomatchPrepareLobby();
    public abstract void SelectedMatchMode(string searchMode);
    public abstract bool IsSearchModeSelected(string searchMode);
    public abstract void LeaveAutomatchPrepareLobby();
    public abstract void InviteFriend();
    public abstract void ExitSearch();
    public abstract int GetPrepareLobbyMembersNum();
    public abstract void RegisterPrepareLobbyEvent();
    public abstract void UnRegisterPrepareLobbyEvent();
    public abstract bool GetLobbyDetails(string lobbyID);
    /// <summary>
    /// Being protected, this field can also be written directly by subclasses, which changes the
    /// state without raising OnSearchStateChanged.
    /// </summary>
    protected SearchState mCurrentSearchState = SearchState.Idle;
    public bool IsPreAutomatch { get; set; }

    /// <summary>
    /// Goes through NotifySearchStateChanged, so calling it while already Idle raises no event.
    /// </summary>
    public void SetIdle()
    {
      NotifySearchStateChanged(SearchState.Idle);
    }

    /// <summary>
    /// Fires only on a real change, and the old state is captured before it is overwritten so
    /// handlers get both values. Repeating the current state does nothing, while moving from Idle
    /// to another state fires with Idle as the old value.
    /// </summary>
    protected void NotifySearchStateChanged(SearchState newState)
    {
      if (mCurrentSearchState != newState)
      {
        SearchState oldState = mCurrentSearchState;
        mCurrentSearchState = newState;
        if (OnSearchStateChanged != null)
          OnSearchStateChanged(oldState, mCurrentSearchState);
      }
    }

    protected void NotifyAutomacthLobbyChanged()
    {
      if(null != OnAutomacthLobbyChanged)
      {
        OnAutomacthLobbyChanged();
      }
    }

    /// <summary>
    /// Virtual, like the two error notifiers below, so a subclass can override how this event is
    /// raised.
    /// </summary>
    protected virtual void NotifyReceiveFriendInvited(UInt64 lobbyID, UInt64 friendID)
    {
      if (null != OnReceiveFriendInvited)
      {
        OnReceiveFriendInvited(lobbyID, friendID);
      }
    }

    protected void NotifyAutomatchStart(string modeFilter, MatchType automatchType)
    {
      if (null != OnAutomatchStart)
      {
        OnAutomatchStart(modeFilter, automatchType);
      }
    }
    protected void NotifyJoinMatch(ILobbyBeacon lobbyBeacon)
    {
      if (OnJoinMatch != null)
        OnJoinMatch(lobbyBeacon);
    }

    protected void NotifyJoinInvitedCustomMatch(ILobbyBeacon lobbyBeacon)
    {
      if (OnJoinInvitedCustomMatch != null)
        OnJoinInvitedCustomMatch(lobbyBeacon);
    }

    protected virtual void NotifyJoinMatchError()
    {
      if (OnJoinMatchError != null)
      {
        OnJoinMatchError();
      }
    }

    protected virtual void NotifyLoadingMatchError()
    {
      if (OnLoadingMatchError != null)
      {
        OnLoadingMatchError();
      }
    }
  }
}
