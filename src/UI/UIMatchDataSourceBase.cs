/*
 * Base for the match data source. It declares, as abstract members, everything a concrete source
 * must supply for creating, joining and leaving matches, for reading and changing settings such as
 * map, difficulty and lobby options, and for surrender voting. The class itself holds only the
 * events. Derived classes raise those events through the protected Notify methods, each of which
 * checks for subscribers first, so a notify with no listeners does nothing.
 */
using System;
using System.Collections.Generic;
using Carbon.Attributes;
using Carbon.Core.Collections;
using Carbon.Core.Pipeline;
using Carbon.Network;
using Carbon.Online.MatchMaking;
using Carbon.Simulation.Data;
using Game.Common.Constants;
using Game.Common.UI.DataHooks;
using Game.Common.UI.DataSources;

namespace Game.Common.UI
{
  /// <summary>
  /// Provides abstract functionality for the ui matchmode to be able to:
  /// navigate to the region, matchmode and playlist selection screen.
  /// as well as joining games.
  /// </summary>
  public abstract class UIMatchDataSourceBase : UIDataSourceBase, IUIMatchDataSource
  {
    public abstract void CreateJoinMatch(string gameModeID, Suid selecetedMapID);
    public abstract string CreateMatchFromSearchMode(MatchType matchType, string searchModeID);
    public abstract void JoinMatch(IMatchInfo match);
    public abstract void JoinMatch(ILobbySession lobby);
    public abstract void JoinInvitedMatch(ILobbyBeacon lobbyDetail);
    public abstract void LeaveMatch(IMatch match);
    public abstract void InvitePlayer();
    public abstract IMatch GetMatch();
    /// <summary>
    /// Events declared here can only be invoked by this class, so subclasses must raise them
    /// through the Notify methods below.
    /// </summary>
    public event MatchJoinedHandler OnMatchJoined;
    public event MatchLeftHandler OnMatchLeft;
    public event MatchFailedHandler OnMatchFailed;
    public event MatchPlayerJoinedHandler OnMatchPlayerJoined;
    public event MatchPlayerLeftHandler OnMatchPlayerLeft;
    public event MatchDataHandler OnMatchDataChanged;
    public event MatchPlayerDataHandler OnMatchPlayerDataChanged;
    public event MatchCountdownTimeChangedHandler OnMatchCountdownTimeChanged;
    public event SessionSurrenderStartEndHandler OnMatchSurrenderVoteStateChanged;
    /// <summary>
    /// Methods taking an out-prefixed Collection fill a list the caller supplies instead of
    /// returning a new one. GetMatchOptions also returns a bool alongside the filled list.
    /// </summary>
    public abstract bool GetMatchOptions(IMatch match, Collection<KeyValueTuple<string, string>> outMatchOptions);
    public abstract void GetLevels(Collection<LevelMetadataInfo> outLevels);
    public abstract void GetAvailableLevels(int humanPlayerCount, Collection<LevelMetadataInfo> outLevels);
    public abstract void Kick(IMatch match, NetworkPlayerID playerID);
    public abstract void SetHost(IMatch match, NetworkPlayerID playerID);
    public abstract LevelMetadataInfo GetLevel(String gameMode, Suid mapId);
    public abstract void GetGameModeLevels(Suid gameModeId, Collection<LevelMetadataInfo> outLevels);
    public abstract LevelMetadataInfo GetMap(IMatch match);
    public abstract void SetMap(IMatch match, LevelMetadataInfo level);
    public abstract Difficulty GetDifficulty(IMatch match);
    public abstract void SetDifficulty(IMatch match, Difficulty difficulty);
    public abstract GameModeDefinitionAttribute GetGameMode(IMatch match);

    public abstract bool HasMultipleTeams();
    public abstract bool IsLocalPlayerFullyJoined(IMatch match);
    public abstract bool IsConfigModeActive(IMatch match);

    public abstract bool IsLocalPlayerHost();
    public abstract bool IsAutoMatchMode();
    public abstract bool IsObserverPlayer();

    public abstract void PopulateGameModes(Collection<GameModeDefinitionAttribute> gameModes);
    public abstract Dictionary<String, String> GetGameModeConfigs(IMatch match);
    public abstract void SetLobbyConfigOption(IMatch match, String gameKey, String value);
    public abstract String GetLobbyTeamDisplayType(GameModeDefinitionAttribute value);
    public abstract Boolean GetUsesRosterDeficiencies(GameModeDefinitionAttribute value);
    public abstract Boolean GetChatSenderIsOnLocalTeam(string senderID);
    public abstract Boolean GetLocalHasHumanTeammates();
    public abstract Int32 GetHighestMMRByName(string name);
    public abstract void SelectedMatchMode(string modeId);
    public abstract bool IsMatchModeSelected(string modeId);

    public abstract Boolean IsCampaignMode();
    public abstract Boolean IsReplayMode();
    public abstract Boolean IsBattleRoyaleMode();
    public abstract string GetCommanderEnergyBarHint();
    public abstract void SurrenderVote(SurrenderState surrenderState);
    public abstract Dictionary<NetworkPlayerID, SurrenderState> GetSurrenderPlayers();

    public abstract bool GetRandomLevel(IMatch match);


    /// <summary>
    /// The null check on the event field means that with no subscriber the call is skipped instead
    /// of invoking a null delegate. The notifiers below follow the same pattern.
    /// </summary>
    protected void NotifyMatchJoined()
    {
      if (OnMatchJoined != null)
        OnMatchJoined();
    }

    protected void NotifyMatchLeft()
    {
      if (OnMatchLeft != null)
        OnMatchLeft();
    }

    protected void NotifyMatchFailed()
    {
      if (OnMatchFailed != null)
        OnMatchFailed();
    }

    protected void NotifyMatchPlayerJoined(NetworkPlayerID playerID)
    {
      if (OnMatchPlayerJoined != null)
        OnMatchPlayerJoined(playerID);
    }
    protected void NotifyMatchPlayerLeft(NetworkPlayerID playerID)
    {
      if (OnMatchPlayerLeft != null)
        OnMatchPlayerLeft(playerID);
    }

    protected void NotifyMatchDataChanged()
    {
      if (OnMatchDataChanged != null)
        OnMatchDataChanged();
    }

    protected void NotifyMatchPlayerDataChanged(NetworkPlayerID playerID)
    {
      if (OnMatchPlayerDataChanged != null)
        OnMatchPlayerDataChanged(playerID);
    }

    /// <summary>
    /// Subscribers receive the end time exactly as passed in; this method does no conversion.
    /// </summary>
    protected void NotifyMatchCountdownTimeChangedHandler(Int64 endTime)
    {
      if (OnMatchCountdownTimeChanged != null)
        OnMatchCountdownTimeChanged(endTime);
    }

    /// <summary>
    /// Forwards whether a surrender vote is running and the team it concerns. Per-player votes are
    /// read separately through GetSurrenderPlayers.
    /// </summary>
    protected void NotifySurrenderVoteStateChangedHandler(Boolean isVoting, Int32 surrenderTeamID)
    {
      if (OnMatchSurrenderVoteStateChanged != null)
        OnMatchSurrenderVoteStateChanged(isVoting, surrenderTeamID);
    }
  }
}
