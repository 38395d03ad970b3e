// Stand-in for the Carbon engine's network and online layer (Carbon.Network, Carbon.Online and its parts)
// and its localization (Carbon.Localization.Core). The game's cloud storage cannot be had: FolderOnlineServices
// keeps its storage objects as files in a folder that its host names.
using System;
using System.Collections.Generic;
using System.IO;
using Carbon.Attributes;
using Carbon.Online.Storage;

namespace Carbon.Network
{
    public struct NetworkPlayerID : IEquatable<NetworkPlayerID>
    {
        public static readonly NetworkPlayerID kInvalidID = new NetworkPlayerID(0ul);

        private readonly ulong mValue;

        public NetworkPlayerID(ulong value)
        {
            mValue = value;
        }

        public bool Equals(NetworkPlayerID other)
        {
            return mValue == other.mValue;
        }

        public override bool Equals(object obj)
        {
            return obj is NetworkPlayerID && Equals((NetworkPlayerID)obj);
        }

        public override int GetHashCode()
        {
            return mValue.GetHashCode();
        }

        public static bool operator ==(NetworkPlayerID lhs, NetworkPlayerID rhs) { return lhs.Equals(rhs); }
        public static bool operator !=(NetworkPlayerID lhs, NetworkPlayerID rhs) { return !lhs.Equals(rhs); }

        public override string ToString()
        {
            return mValue.ToString();
        }
    }

    public interface ISession
    {
    }

    public interface ILobby
    {
    }

    public enum SurrenderState
    {
    }

    public delegate void SessionSurrenderStartEndHandler(bool isVoting, int surrenderTeamID);
}

namespace Carbon.Online
{
    public enum RequestStatus
    {
        Success,
        Failure
    }

    public delegate void RequestStateChanged(IRequest request, RequestStatus state);

    /// <summary>An online request: it does its work on Execute, then raises StateChanged.</summary>
    public interface IRequest
    {
        event RequestStateChanged StateChanged;
        void Execute();
    }

    public interface IRequest<TResult> : IRequest
    {
        TResult Result { get; }
    }

    public interface IOnlineServices
    {
        IStorageService Storage { get; }
    }

    public class GameResultRewardAttributes : ObjectBase
    {
    }

    /// <summary>Online services whose storage is a folder on this machine.</summary>
    public class FolderOnlineServices : IOnlineServices
    {
        public FolderOnlineServices(string storageDir)
        {
            Storage = new FolderStorageService(storageDir);
        }

        public IStorageService Storage { get; }
    }
}

namespace Carbon.Online.Storage
{
    public interface IStorageObject
    {
        Stream Data { get; }
    }

    public interface IStorageService
    {
        Online.IRequest<IStorageObject> GetStorageObject(string folder, string name);
        Online.IRequest UploadStorageObject(string folder, string name, Stream data);
    }

    /// <summary>Storage objects as files: folder/name under the storage folder.</summary>
    public class FolderStorageService : IStorageService
    {
        private readonly string mStorageDir;

        public FolderStorageService(string storageDir)
        {
            mStorageDir = storageDir;
        }

        public Online.IRequest<IStorageObject> GetStorageObject(string folder, string name)
        {
            string file = Path.Combine(mStorageDir, folder, name);
            return new StorageRequest<IStorageObject>(() => File.Exists(file) ? new StorageObject(new MemoryStream(File.ReadAllBytes(file))) : null);
        }

        public Online.IRequest UploadStorageObject(string folder, string name, Stream data)
        {
            string file = Path.Combine(mStorageDir, folder, name);
            var bytes = new MemoryStream();
            data.CopyTo(bytes);
            return new StorageRequest<IStorageObject>(() =>
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, bytes.ToArray());
                return new StorageObject(new MemoryStream(bytes.ToArray()));
            });
        }

        private sealed class StorageObject : IStorageObject
        {
            public StorageObject(Stream data)
            {
                Data = data;
            }

            public Stream Data { get; }
        }

        /// <summary>Succeeds when its work gives a result, fails when it gives none or throws.</summary>
        private sealed class StorageRequest<TResult> : Online.IRequest<TResult> where TResult : class
        {
            private readonly Func<TResult> mWork;

            public StorageRequest(Func<TResult> work)
            {
                mWork = work;
            }

            public event Online.RequestStateChanged StateChanged;

            public TResult Result { get; private set; }

            public void Execute()
            {
                try
                {
                    Result = mWork();
                }
                catch (IOException)
                {
                    Result = null;
                }
                StateChanged?.Invoke(this, Result != null ? Online.RequestStatus.Success : Online.RequestStatus.Failure);
            }
        }
    }
}

namespace Carbon.Online.UGC
{
    /// <summary>An item of the platform's workshop.</summary>
    public struct UGCItemInfo
    {
        public ulong ID;
        public string Name;
        public string AuthorName;
        public string ContentLocation;
    }
}

namespace Carbon.Online.Profile
{
    public delegate void OnPlayerProfileChanged();

    public class PlayerProfileRankChange
    {
        public int OldMMR { get; }
        public int NewMMR { get; }

        public PlayerProfileRankChange(int oldMMR, int newMMR)
        {
            OldMMR = oldMMR;
            NewMMR = newMMR;
        }
    }

    public interface IPlayerAvatar
    {
    }

    public class ProfileRankAttributes : ObjectBase
    {
    }
}

namespace Carbon.Online.Statistics
{
    public delegate void OnPlayerStatisticsUpdated();
    public delegate void OnPlayerLeaderboardReceived();

    public interface IStatistic
    {
    }

    public interface IPlayerStatistics
    {
    }

    public enum LeaderboardType
    {
    }

    public enum RankMatchType
    {
    }

    public enum RankMatchRegion
    {
    }

    public enum RankMatchFaction
    {
    }

    public struct RawRankMatchResult
    {
    }
}

namespace Carbon.Online.Quest
{
    public class QuestAttributes : ObjectBase
    {
    }

    public enum QuestProgressState
    {
    }

    public class QuestProgressUpdate
    {
    }

    public class LocalQuestStats
    {
    }
}

namespace Carbon.Online.Inventory
{
    public interface IProfileItem
    {
        string AttributeID { get; }
        int Quantity { get; }
    }

    public interface IProfileInventory
    {
        IEnumerable<IProfileItem> Items { get; }
    }

    public interface IProfileInventoryUpdate
    {
    }

    public class ProfileItemAttributes : ObjectBase
    {
    }

    public class ProfileItemMarketTransaction
    {
    }

    public class ProfileItemCategoryLookup : ObjectBase
    {
    }
}

namespace Carbon.Online.Market
{
    public struct MarketCatalogItemID
    {
    }

    public enum PurchaseCurrencyType
    {
    }
}

namespace Carbon.Online.MatchMaking
{
    public enum MatchType
    {
    }

    public interface ILobbyBeacon
    {
    }

    public interface ILobbySession
    {
    }

    public interface IAutomatchLobby
    {
    }

    public struct LobbyFilter
    {
    }
}

namespace Carbon.Localization.Core
{
    /// <summary>A string table that its host fills; a key it does not hold localizes to itself.</summary>
    public class LocalizationService
    {
        private readonly Dictionary<string, string> mStrings = new Dictionary<string, string>();

        public void SetString(string key, string text)
        {
            mStrings[key] = text;
        }

        public string Localize(string key)
        {
            return mStrings.TryGetValue(key, out string text) ? text : key;
        }
    }
}
