// Stand-in for the platform's workshop behind IUGCManagementService, which cannot be had here.
// It holds the items its host gives it: installed ones, and ones on the workshop with key/value tags.
// Like the platform, it answers queries later: when its host runs its callbacks.
// Creating, editing, deleting and text queries are not offered: those requests answer false.
using System.Collections.Generic;
using System.Linq;
using Carbon.Online.UGC;
using Game.Common.Services;

namespace Carbon.Online.UGC
{
    public class LocalUGCManagementService : IUGCManagementService
    {
        private readonly List<UGCItemInfo> mInstalledItems = new List<UGCItemInfo>();
        private readonly List<KeyValuePair<UGCItemInfo, KeyValuePair<string, string>>> mWorkshopItems = new List<KeyValuePair<UGCItemInfo, KeyValuePair<string, string>>>();
        private readonly HashSet<int> mOpenRequests = new HashSet<int>();
        private readonly Queue<KeyValuePair<int, List<UGCItemInfo>>> mCompletedQueries = new Queue<KeyValuePair<int, List<UGCItemInfo>>>();
        private int mNextRequestID = 1;

        public event OnItemSubscribed OnItemSubscribed;
        public event OnItemUnsubscribed OnItemUnsubscribed;
        public event OnItemsQueryCompleted OnQueryAllItemsByKeyValueTagCompleted;

        public event OnItemCreated OnItemCreated { add { } remove { } }
        public event OnItemsQueryCompleted OnQueryUserPublishedItemsByKeyValueTagCompleted { add { } remove { } }
        public event OnItemsQueryCompleted OnQueryAllItemsByTextCompleted { add { } remove { } }
        public event RequestCompleteHandler OnRequestComplete { add { } remove { } }

        public ServiceAvailability Availability { get { return ServiceAvailability.Available; } }
        /// <summary>Whether the platform is reached; its host sets it, and it starts connected.</summary>
        public bool IsConnected { get; set; } = true;
        public string PlatformName { get { return "Local"; } }
        public string PlatformAgreementText { get { return string.Empty; } }
        public int InvalidRequestID { get { return 0; } }

        public IEnumerable<UGCItemInfo> InstalledItems { get { return mInstalledItems; } }

        /// <summary>The IDs of the items that ViewItem was asked to open, in order.</summary>
        public List<ulong> ViewedItems { get; } = new List<ulong>();

        /// <summary>Puts an item on the workshop, tagged key=value.</summary>
        public void Publish(UGCItemInfo item, string key, string value)
        {
            mWorkshopItems.Add(new KeyValuePair<UGCItemInfo, KeyValuePair<string, string>>(item, new KeyValuePair<string, string>(key, value)));
        }

        public void Subscribe(UGCItemInfo item)
        {
            mInstalledItems.Add(item);
            OnItemSubscribed?.Invoke(item);
        }

        public void Unsubscribe(UGCItemInfo item)
        {
            mInstalledItems.RemoveAll(installed => installed.ID == item.ID);
            OnItemUnsubscribed?.Invoke(item);
        }

        public int PrepareRequest()
        {
            int requestID = mNextRequestID++;
            mOpenRequests.Add(requestID);
            return requestID;
        }

        public void CancelRequest(int requestID)
        {
            mOpenRequests.Remove(requestID);
        }

        public void FinalizeRequest(int requestID)
        {
            mOpenRequests.Remove(requestID);
        }

        public bool QueryAllItemsByKeyValueTag(int requestID, string key, string value)
        {
            if (!mOpenRequests.Contains(requestID))
            {
                return false;
            }

            List<UGCItemInfo> items = mWorkshopItems.Where(item => item.Value.Key == key && item.Value.Value == value).Select(item => item.Key).ToList();
            mCompletedQueries.Enqueue(new KeyValuePair<int, List<UGCItemInfo>>(requestID, items));
            return true;
        }

        /// <summary>Raises the completion of each query made since the last run.</summary>
        public void RunCallbacks()
        {
            while (mCompletedQueries.Count > 0)
            {
                KeyValuePair<int, List<UGCItemInfo>> query = mCompletedQueries.Dequeue();
                OnQueryAllItemsByKeyValueTagCompleted?.Invoke(query.Key, query.Value);
            }
        }

        public void ViewItem(ulong itemID)
        {
            ViewedItems.Add(itemID);
        }

        public bool RequestCreateItem(int requestID) { return false; }
        public bool RequestEditItem(int requestID, UGCItemInfo itemInfo, string changeInfo) { return false; }
        public bool RequestDeleteItem(int requestID, ulong itemID) { return false; }
        public bool RefreshInstalledItemInfo(int requestID) { return false; }
        public bool QueryUserPublishedItemsByKeyValueTag(int requestID, string key, string value) { return false; }
        public bool QueryAllItemsByText(int requestID, string text) { return false; }
        public void ViewPlatformTerms() { }
    }
}
