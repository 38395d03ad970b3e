/*
 * Declares the player-profile contract: read-only profile values (name, experience, avatar, MMR
 * pairs keyed by Suid, match history) and request methods that return a bool. The delegates here
 * give the events their shape: OnMatchHistoryUpdated passes a player ID together with that
 * player's list of history stores, and OnReplayLoaded passes the loaded Replay. StartItemPurchase
 * differs from the other calls because it returns an IRequest<IProfileInventoryUpdate> that the
 * caller can hold instead of a bool.
 */
namespace Game.Common.Services
{
    using Game.Common.Online;
    using Carbon.Core;
    using Carbon.Core.Collections;
    using Carbon.Attributes;
    using System.Collections.Generic;
    using Carbon.Online;
    using Carbon.Online.Market;
    using Carbon.Online.Profile;
    using Carbon.Online.Inventory;
    using Carbon.Simulation;

    public delegate void OnMatchHistoryUpdated(string playerID, IEnumerable<IMatchHistoryStore> matchHistory);
    public delegate void OnReplayLoaded(Replay replay);
    public delegate void PlayerExperienceUpdated();

    public interface IPlayerService : IActiveService, IServiceInterface
    {
        bool HasActiveProfile { get; }

        string Name { get; }
        int Experience { get; }
        /// <summary>
        /// AvatarIndex is the only profile value here with a setter; Avatar itself is read-only.
        /// </summary>
        int AvatarIndex { get; set; }
        IEnumerable<KeyValuePair<Suid, int>> MMRValues { get; }
        IPlayerAvatar Avatar { get; }

        event Carbon.Online.Profile.OnPlayerProfileChanged OnPlayerProfileChanged;

        IEnumerable<IMatchHistoryStore> MatchHistory { get; }
        IMMRCalculator MMRCalculator { get; }
        IQuestProgressService QuestManager { get; }

        event OnMatchHistoryUpdated OnMatchHistoryUpdated;
        event OnReplayLoaded OnReplayLoaded;

        bool RefreshPlayerProfile(int requestID);
        bool RefreshProfileInventory();
        bool GrantItem(MarketCatalogItemID uniqueID);
        bool ConsumeItem(MarketCatalogItemID uniqueID, int quantityToConsume);
        IRequest<IProfileInventoryUpdate> StartItemPurchase(MarketCatalogItemID uniqueID, PurchaseCurrencyType currencyTypeToPay);
        bool RetrieveMatchHistory(int requestID);
        bool LoadReplay(int requestID, string replayLocation);
        bool ExportReplay(int requestId, string replayName, string downloadDir);
    }
}
