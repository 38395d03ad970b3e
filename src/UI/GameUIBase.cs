using Carbon.Core;
using Carbon.Core.AppFlow;
using Carbon.Core.Services;
using Carbon.Plugins;
using Game.Common.UI.DataSources;

namespace Game.Common.UI
{
  /// <summary>
  /// Provides common functionality for all UIs.
  /// </summary>
  public abstract class GameUIBase
    : ApplicationComponentMessageBroker, ISetUp, IPresUpdate
  {
    /// <summary>
    /// The name is resolved from GameUIBase itself, not the runtime type, so every derived UI
    /// reports this same name.
    /// </summary>
    string IPresUpdate.Name { get { return ReflectionTypeHelpers.GetType<GameUIBase>.kName; } }

    /// <summary>
    /// The instance of GameUI (if there is one).
    /// </summary>
    public static GameUIBase Instance { get; private set; }

    private IApplicationLayerSystem mApplicationLayerSystem;
    private ServiceContext mFEServiceContext;
    private ServiceContext mHUDServiceContext;

    /// <summary>
    /// Gets the FrontEndDataSource.
    /// </summary>
    public IUIFrontEndDataSource FrontEndDataSource { get; protected set; }

    /// <summary>
    /// Gets the GameplayDataSource.
    /// </summary>
    public IUIGameplayDataSource GameplayDataSource { get; protected set; }

    /// <summary>
    /// Gets the RosterDataSource.
    /// </summary>
    public IUIRosterDataSource RosterDataSource { get; protected set; }

    /// <summary>
    /// Gets the ChatDataSource.
    /// </summary>
    public IUIChatDataSource ChatDataSource { get; protected set; }

    /// <summary>
    /// Gets the CampaignFrontEndDataSource.
    /// </summary>
    public IUICampaignFrontEndDataSource CampaignFrontEndDataSource { get; protected set; }

    /// <summary>
    /// Gets the AudioDataSource.
    /// </summary>
    public IUIAudioDataSource AudioDataSource { get; protected set; }

    /// <summary>
    /// Gets the CollectionDataSource.
    /// </summary>
    public IUICollectionDataSource CollectionDataSource { get; protected set; }

    /// <summary>
    /// Gets the Player Profile DataSource.
    /// </summary>
    public IUIPlayerProfileDataSource PlayerProfileDataSource { get; protected set; }

    /// <summary>
    /// Gets the OnlineServicesDataSource.
    /// </summary>
    public IUIOnlineServicesDataSource OnlineServicesDataSource { get; protected set; }

    /// <summary>
    /// Gets the PlayerProfileInventoryDataSource.
    /// </summary>
    public IUIPlayerProfileInventoryDataSource PlayerProfileInventoryDataSource { get; protected set; }

    /// <summary>
    /// Gets the RewardsDataSource.
    /// </summary>
    public IUIRewardsDataSource RewardsDataSource { get; protected set; }

    /// <summary>
    /// Gets the MatchSearchDataSource.
    /// </summary>
    public IUIMatchSearchDataSource MatchSearchDataSource { get; protected set; }

    /// <summary>
    /// Gets the MatchDataSource.
    /// </summary>
    public IUIMatchDataSource MatchDataSource { get; protected set; }

    /// <summary>
    /// Gets the GroupPlayerSlotDataSource.
    /// </summary>
    public IUIGroupPlayerSlotDataSource GroupPlayerSlotDataSource { get; protected set; }

    /// <summary>
    /// Gets the MatchPlayerSlotDataSource.
    /// </summary>
    public IUIMatchPlayerSlotDataSource MatchPlayerSlotDataSource { get; protected set; }

    /// <summary>
    /// Gets the AutomatchPlayerSlotDataSource.
    /// </summary>
    public IUIAutomatchPlayerSlotDataSource AutomatchPlayerSlotDataSource { get; protected set; }

    /// <summary>
    /// Gets the PlayerLeaderboardDataSource.
    /// </summary>
    public IUIPlayerLeaderboardDataSource PlayerLeaderboardDataSource { get; protected set; }

    public virtual void Update()
    {
      // Received events are only processed here, so an override that does not call base.Update
      // never processes them.
      ProcessReceivedEvents();
    }

    public virtual void SetUp()
    {
      // A single static slot: the most recent SetUp replaces whatever UI was stored before.
      Instance = this;
    }

    public virtual void TearDown()
    {
      // Clears Instance whichever UI is stored there, so code reading Instance must expect null
      // after any teardown.
      Instance = null;
    }
  }
}
