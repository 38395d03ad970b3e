/*
 * Declares calls for user-generated items: create, edit, delete, refresh, and three queries, each
 * taking an int request ID and returning a bool. Query results arrive through three events that
 * share OnItemsQueryCompleted, whose handler receives the request ID, so a caller can match each
 * result to the query that asked for it. Create, delete and view calls identify items by a ulong
 * ID, while edit calls and subscription events use UGCItemInfo.
 */
namespace Game.Common.Services
{
    using Carbon.Core.Collections;
    using Carbon.Online.UGC;
    using System.Collections.Generic;

    /// <summary>
    /// Creation reports only the new ulong item ID, not a full UGCItemInfo.
    /// </summary>
    public delegate void OnItemCreated(ulong itemID);
    public delegate void OnItemsQueryCompleted(int requestId, System.Collections.Generic.IEnumerable<UGCItemInfo> items);
    public delegate void OnItemSubscribed(UGCItemInfo item);
    public delegate void OnItemUnsubscribed(UGCItemInfo item);

    public interface IUGCManagementService : IActiveService, IServiceInterface
    {
        event OnItemCreated OnItemCreated;
        event OnItemSubscribed OnItemSubscribed;
        event OnItemUnsubscribed OnItemUnsubscribed;
        event OnItemsQueryCompleted OnQueryUserPublishedItemsByKeyValueTagCompleted;
        event OnItemsQueryCompleted OnQueryAllItemsByKeyValueTagCompleted;
        event OnItemsQueryCompleted OnQueryAllItemsByTextCompleted;

        bool IsConnected { get; }
        string PlatformName { get; }
        string PlatformAgreementText { get; }

        IEnumerable<UGCItemInfo> InstalledItems { get; }

        bool RequestCreateItem(int requestID);
        bool RequestEditItem(int requestID, UGCItemInfo itemInfo, string changeInfo);
        bool RequestDeleteItem(int requestID, ulong itemID);
        bool RefreshInstalledItemInfo(int requestID);
        bool QueryUserPublishedItemsByKeyValueTag(int requestID, string key, string value);
        bool QueryAllItemsByKeyValueTag(int requestID, string key, string value);
        bool QueryAllItemsByText(int requestID, string text);

        void ViewItem(ulong itemID);
        void ViewPlatformTerms();
    }
}
