/*
 * Declares the contract the UI uses for the local profile inventory. It covers item lookup by
 * ProfileItemIdentifier, rarity, quantity and display type, the roster attributes tied to an item,
 * metadata checks, purchases and quest lists. Inventory changes arrive through
 * OnLocalProfileInventoryChanged, which passes both the update and the whole inventory. Quest
 * changes use a settable Action callback instead of an event. FinishedSetup reports whether setup
 * has completed.
 */
namespace Game.Common.UI.DataSources
{
    using Carbon.Attributes;
    using Carbon.Core.Collections;
    using Carbon.Online;
    using Carbon.Online.Inventory;
    using Game.Common.UI.DataHooks;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Gives listeners the specific update together with the inventory it applies to.
    /// </summary>
    public delegate void LocalProfileInventoryChanged(IProfileInventoryUpdate update, IProfileInventory profileInventory);
    public delegate void UpgradeRequested(ICollectable collectable);
    /// <summary>
    /// Reports the upgraded collectable, whether the upgrade succeeded, and its level after and
    /// before.
    /// </summary>
    public delegate void UpgradeResult(ICollectable modified, bool result, int newLevel, int oldLevel);

    public interface IUIPlayerProfileInventoryDataSource : IUIDataSource
    {
        event LocalProfileInventoryChanged OnLocalProfileInventoryChanged;
        Action OnQuestsChanged { get; set; }

        bool FinishedSetup { get; }

        void GetProfileItemIdentifiers(Collection<ProfileItemIdentifier> profileItemIdentifiers);
        IProfileItem GetProfileItem(ProfileItemIdentifier profileItemIdentifier);
        ProfileItemIdentifier GetUpgradeCurrency(ProfileItemIdentifier profileItemIdentifier);
        /// <summary>
        /// Returns object, so callers must cast the result to the attribute type they expect.
        /// </summary>
        object GetRosterItemAttributesAssociatedWithProfileItem(ProfileItemIdentifier profileItemIdentifier);
        int GetProfileItemDisplayType(ProfileItemIdentifier profileItemIdentifier);
        ProfileItemIdentifier GetLocalProfileItemFromRosterItem(Suid rosterItemID);
        int GetProfileItemRarity(ProfileItemIdentifier profileItemIdentifier);
        int GetProfileItemQuantity(ProfileItemIdentifier profileItemIdentifier);
        ObjectBase GetProfileItemRarityInfoView(ProfileItemIdentifier profileItemIdentifier);
        KeyValuePair<string, string> GetOwnedMetadata(int quantity);

        /// <summary>
        /// Returns a request whose result type is an inventory update, not the update itself.
        /// </summary>
        IRequest< IProfileInventoryUpdate > AttemptPurchase(ProfileItemAttributes attribute, ProfileItemMarketTransaction transaction);
        /// <summary>
        /// Metadata entries are string key/value pairs: HasMetadata checks a whole pair, while
        /// GetMetadataValue looks up by key alone.
        /// </summary>
        bool HasMetadata(IProfileItem profileItem, KeyValuePair<string, string> metadataToCheck);
        string GetMetadataValue(IProfileItem profileItem, string key);
        /// <summary>
        /// Uncompleted and completed active quests are written to separate collections that the
        /// caller owns.
        /// </summary>
        void PopulateActiveUncompletedQuests(Collection<IQuestInfo> questInfos);
        void PopulateActiveCompletedQuests(Collection<IQuestInfo> questInfos);
        bool CheckIfReachTheLimit(int quantity);
    }
}
