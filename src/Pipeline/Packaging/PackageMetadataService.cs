/*
 * Keeps an in-memory index of level packages, keyed by package folder, together with the levels
 * each one declares. DiscoverPackages rebuilds the index from the project config's bundled and
 * staging map folders and from the UGC items reported as installed. Later subscribe and
 * unsubscribe events add or drop single packages. Metadata is read from package.json in a folder
 * or inside its Package.zip, and AddOrReplacePackageMetadata writes it back the same way.
 * Missing-level lookups query the UGC service by level-ID tag and match each asynchronous
 * completion to its handler by request ID.
 */
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Core.Pipeline;
using Carbon.Core.Services;
using Carbon.Online.UGC;
using Game.Common.Services;
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Game.Common.Pipeline.Packaging
{
    public class PackageMetadataService : IPackageMetadataService, IPackageMetadataModifierService, IUse<ICarbonProjectConfig>
	{
		/// <summary>
		/// Bundled maps are yielded before staged maps, so DiscoverPackages registers them in that
		/// order.
		/// </summary>
		private IEnumerable<KeyValuePair<Path<HostPathSystem>, ContentOrigin>> ListStandardPackageLocations()
		{
			yield return new KeyValuePair<Path<HostPathSystem>, ContentOrigin>(mCarbonProjectConfig.BundledLevelsDir, ContentOrigin.Bundle);
			yield return new KeyValuePair<Path<HostPathSystem>, ContentOrigin>(mCarbonProjectConfig.StagingLevelsDir, ContentOrigin.Staging);
		}

		private void AddMissingLevelRequestResultHandler(int requestID, MissingLevelRequestResultHandler onRequestCompleted)
		{
			mMissingLevelRequestResultHandlers.Add(requestID, onRequestCompleted);
		}

		private void RemoveMissingLevelRequestResultHandler(int requestID)
		{
			mMissingLevelRequestResultHandlers.Remove(requestID);
		}

		public event Action PackagesChanged;

		/// <summary>
		/// Both the project config and the UGC service must be bound first. mBatchLoading silences
		/// the per-package PackagesChanged events during the scan, and no event is raised when the
		/// scan ends.
		/// </summary>
		public void DiscoverPackages()
		{
			mBatchLoading = true;

			mPackages.Clear();
			mUGCItemIdToPath.Clear();

			//scan folders from the top down for packages
			foreach (KeyValuePair<Path<HostPathSystem>, ContentOrigin> packageLocation in ListStandardPackageLocations())
			{
				string discoveryDir = packageLocation.Key.Value;
				if (!Directory.Exists(discoveryDir))
				{
					continue;
				}

				foreach (string packageDir in Directory.EnumerateDirectories(discoveryDir))
				{
					// Every subfolder of a location is tried as a package; bundled and staged
					// packages all get the fixed author constant instead of an author of their
					// own.
					RegisterPackage(packageDir, packageLocation.Value, kBundledLevelsAuthorName);
				}
			}

			//Scan folders from the bottom up. UGCManagementService keeps the list of subscribed items for us
			foreach (UGCItemInfo item in mUGCManagementService.InstalledItems)
			{
				RegisterPackage(item.ContentLocation, ContentOrigin.UGC, item.AuthorName);
				// Remembering the content folder per UGC item ID lets a later unsubscribe drop the
				// right package.
				mUGCItemIdToPath[item.ID] = item.ContentLocation;
			}

			mBatchLoading = false;
		}

		/// <summary>
		/// Uses the loose metadata file when present and only looks for the zip when it is absent.
		/// Any exception while opening or parsing is swallowed, so a package that fails to read is
		/// left out of the index.
		/// </summary>
		void RegisterPackage(string packageFolder, ContentOrigin packageOrigin, string authorName)
		{
			string packageInfoFileName = Path.Combine(packageFolder, kPackageInfoFileName);
			if (File.Exists(packageInfoFileName))
			{
				try
				{
					using (StreamReader packageInfoStream = File.OpenText(packageInfoFileName))
					{
						ReadPackageMetadataFromStream(packageFolder, packageInfoStream, packageOrigin, authorName);
					}
				}
				catch (Exception)
				{
				}
			}

			else
			{
				// We may instead be encountering a blob containing our content
				string packageFileName = Path.Combine(packageFolder, kPackageFileName);
				if (File.Exists(packageFileName))
				{
					try
					{
						using (FileStream packageStream = new FileStream(packageFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							using (ZipArchive packageBlob = new ZipArchive(packageStream, ZipArchiveMode.Read))
							{
								ZipArchiveEntry packageInfoEntry = packageBlob.GetEntry(kPackageInfoFileName);
								// A zip without a metadata entry returns here, before the change
								// notification below.
								if (packageInfoEntry == null)
								{
									return;
								}

								using (Stream packageInfoEntryStream = packageInfoEntry.Open())
								{
									using (StreamReader packageInfoStream = new StreamReader(packageInfoEntryStream))
									{
										ReadPackageMetadataFromStream(packageFolder, packageInfoStream, packageOrigin, authorName);
									}
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}

			// Outside batch loading this fires even when nothing was registered, for example when
			// neither file exists.
			if (!mBatchLoading)
			{
				PackagesChanged?.Invoke();
			}
		}

		void UnregisterPackage(string packageFolder)
		{
			// Removal is keyed by the raw folder path, so it must match the key RegisterPackage
			// stored for that folder.
			bool somethingChanged = mPackages.Remove(Path<HostPathSystem>.Raw(packageFolder));

			if (somethingChanged)
			{
				PackagesChanged?.Invoke();
			}
		}

		void ReadPackageMetadataFromStream(string packageFolder, StreamReader packageInfoStream, ContentOrigin packageOrigin, string authorName)
		{
			var reader = new JsonReader(packageInfoStream);
			reader.IgnoreExtraKeys = true;
			var packageInfo = (PackageMetadataInfoV1)JsonMapper.ToObject(typeof(PackageMetadataInfoV1),reader);

			PostProcessPackageInfo(packageInfo, packageOrigin, authorName);

			// Add throws if the folder is already indexed; the caller's catch then drops the new
			// metadata and the earlier entry stays.
			mPackages.Add(Path<HostPathSystem>.Raw(packageFolder), packageInfo);
		}

		static void PostProcessPackageInfo(PackageMetadataInfoV1 packageMetadata, ContentOrigin contentOrigin, string authorName)
		{
			// Earlier versions of the Creation Kit don't include this field,
			// so the origin is taken from where the package was found.
			packageMetadata.Origin = contentOrigin;

			// For the same reason as above, take the author name from the caller
			// rather than parsing the file.
			foreach (var level in packageMetadata.Levels)
			{
				level.Origin = contentOrigin;
				level.AuthorName = authorName;
			}
		}

		public IEnumerable<KeyValuePair<Path<HostPathSystem>, PackageMetadataInfoV1>> ListPackages()
		{
			return mPackages;
		}

		/// <summary>
		/// Collapses levels that share an ID across packages into one entry, walking packages in
		/// index order. A staged copy replaces an earlier UGC copy, and a UGC copy that follows a
		/// staged one is dropped. Any other pair, such as two UGC copies or bundled with staged, is
		/// logged and the first copy is kept. Example: UGC then Staging for one ID yields the
		/// staged level; Bundle then Staging yields the bundled level plus an error.
		/// </summary>
		public IEnumerable<LevelMetadataInfo> ListLevels()
		{
			//We need to dedupe levels, preferring staged over user-generated

			const int kMaxExpectedLevels = 100;
			var result = new Dictionary<Suid, LevelMetadataInfo>(kMaxExpectedLevels);

			foreach (KeyValuePair<Path<HostPathSystem>, PackageMetadataInfoV1> package in mPackages)
			{
				foreach (LevelMetadataInfo level in package.Value.Levels)
				{
					if (result.TryGetValue(level.ID, out LevelMetadataInfo existingLevel))
					{
						//Duplicate level ID

						if (level.Origin == ContentOrigin.Staging && existingLevel.Origin == ContentOrigin.UGC)
						{
							//Prefer Staged over UGC
							result[level.ID] = level;
						}
						else if (existingLevel.Origin == ContentOrigin.Staging && level.Origin == ContentOrigin.UGC)
						{
							//Prefer Staged over UGC
						}
						else
						{
							Carbon.Core.Log.Error(Carbon.Core.Log.Channel.VFS, "[VS] Duplicate levels detected: ID={0}. Level 1 origin: {1}, level 2 origin: {2}, level 2 package={3}", level.ID, existingLevel.Origin, level.Origin, package.Key.Value);
						}
					}
					else
					{
						result.Add(level.ID, level);
					}
				}
			}

			return result.Values;
		}

		/// <summary>
		/// Returns the folder of the first package, in index order, that declares the level, or
		/// Path.Empty when none does.
		/// </summary>
		public Path<HostPathSystem> GetPackagePathByLevelId(Suid levelId)
		{
			foreach (KeyValuePair<Path<HostPathSystem>, PackageMetadataInfoV1> package in mPackages)
			{
				foreach (LevelMetadataInfo level in package.Value.Levels)
				{
					if (level.ID == levelId)
					{
						return package.Key;
					}
				}
			}
			return Path<HostPathSystem>.Empty;
		}

		/// <summary>
		/// Deletes the whole package folder recursively, so every other level in that package goes
		/// with it. It then drops the package from the index and raises PackagesChanged. Returns
		/// false when the folder is not on disk.
		/// </summary>
		public bool DeleteLevel(Suid levelId)
		{
			Path<HostPathSystem> baseDir = GetPackagePathByLevelId(levelId);
			if (baseDir.Equals(Path<HostPathSystem>.Empty) && mPackages.ContainsKey(baseDir)) return false;

			if (Directory.Exists(baseDir.Value))
			{
				Directory.Delete(baseDir.Value, true);
				mPackages.Remove(baseDir);
				PackagesChanged?.Invoke();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Same search as GetPackagePathByLevelId but returns the whole entry; with no match the
		/// result is the default pair, whose Value is null.
		/// </summary>
		public KeyValuePair<Path<HostPathSystem>, PackageMetadataInfoV1> GetPackageByLevelId(Suid levelId)
		{
			foreach (KeyValuePair<Path<HostPathSystem>, PackageMetadataInfoV1> package in mPackages)
			{
				foreach (LevelMetadataInfo level in package.Value.Levels)
				{
					if (level.ID == levelId)
					{
						return package;
					}
				}
			}

			return new KeyValuePair<Path<HostPathSystem>, PackageMetadataInfoV1>();
		}

		/// <summary>
		/// The index entry is replaced before anything is written, and PackagesChanged is not
		/// raised. fileOps.OpenFileForEdit is called on the target file before that file is opened
		/// for writing.
		/// </summary>
		public void AddOrReplacePackageMetadata(PackageMetadataInfoV1 packageMetadata, Path<HostPathSystem> packagePath, IFileOps fileOps)
		{
			mPackages[packagePath] = packageMetadata;

			// Check if this should be written to a .Zip.
			Path<HostPathSystem> packageFileName = packagePath.Combine(kPackageFileName);
			Path<HostPathSystem> packageInfoFileName = packagePath.Combine(kPackageInfoFileName);

			// When a Package.zip exists, the metadata goes inside it and any loose package.json is
			// left untouched; otherwise the loose file is created or overwritten.
			if (File.Exists(packageFileName.Value))
			{
				// We have a blob package that we'll overwrite the metadata file of.
				fileOps.OpenFileForEdit(packageFileName);

				using (FileStream packageStream = new FileStream(packageFileName.Value, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
				using (ZipArchive packageBlob = new ZipArchive(packageStream, ZipArchiveMode.Update))
				{
					// Clear out the existing metadata file if one exists.
					ZipArchiveEntry existingPackageInfoEntry = packageBlob.GetEntry(kPackageInfoFileName);
					if (existingPackageInfoEntry != null)
					{
						// The old entry must be deleted first because a zip archive can hold two
						// entries with the same name, and the new entry would otherwise sit beside
						// the stale copy.
						existingPackageInfoEntry.Delete();
					}

					using (Stream packageInfoEntryStream = packageBlob.CreateEntry(kPackageInfoFileName, CompressionLevel.Optimal).Open())
					using (StreamWriter packageInfoStream = new StreamWriter(packageInfoEntryStream))
					{
						WritePackageMetadataToStream(packageMetadata, packageInfoStream);
					}
				}
			}
			else
			{
				fileOps.OpenFileForEdit(packageInfoFileName);

				using (StreamWriter packageInfoStream = File.CreateText(packageInfoFileName.Value))
				{
					WritePackageMetadataToStream(packageMetadata, packageInfoStream);
				}
			}
		}

		static void WritePackageMetadataToStream(PackageMetadataInfoV1 packageMetadata, StreamWriter packageInfoStream)
		{
			var writer = new JsonWriter(packageInfoStream);
			writer.TypeHint = true;
			writer.PrettyPrint = true;
			JsonMapper.ToJson(packageMetadata, writer);
		}

		/// <summary>
		/// Pending missing-level lookups keyed by request ID; each entry lives from registration
		/// until its query completes.
		/// </summary>
		private readonly Dictionary<int, MissingLevelRequestResultHandler> mMissingLevelRequestResultHandlers = new Dictionary<int, MissingLevelRequestResultHandler>();
		private delegate void MissingLevelRequestResultHandler(bool levelFound, UGCItemInfo levelUGCItem);

		/// <summary>
		/// Subscribes to the UGC service's subscribe, unsubscribe and query-completion events;
		/// Unbind must receive the same instance to detach them.
		/// </summary>
		public void Bind(IUGCManagementService ugcManagementService)
		{
			ugcManagementService.OnItemSubscribed += UGCManagementServiceOnItemSubscribed;
			ugcManagementService.OnItemUnsubscribed += UGCManagementServiceOnItemUnsubscribed;
			ugcManagementService.OnQueryAllItemsByKeyValueTagCompleted += UGCManagementServiceOnQueryAllItemsByKeyValueTagCompleted;

			mUGCManagementService = ugcManagementService;
		}

		public void Unbind(IUGCManagementService ugcManagementService)
		{
			ugcManagementService.OnItemSubscribed -= UGCManagementServiceOnItemSubscribed;
			ugcManagementService.OnItemUnsubscribed -= UGCManagementServiceOnItemUnsubscribed;
			ugcManagementService.OnQueryAllItemsByKeyValueTagCompleted -= UGCManagementServiceOnQueryAllItemsByKeyValueTagCompleted;

			mUGCManagementService = null;
		}

		private void UGCManagementServiceOnItemSubscribed(UGCItemInfo item)
		{
			RegisterPackage(item.ContentLocation, ContentOrigin.UGC, item.AuthorName);
			mUGCItemIdToPath[item.ID] = item.ContentLocation;
		}

		private void UGCManagementServiceOnItemUnsubscribed(UGCItemInfo item)
		{
			// Only items recorded by discovery or a subscribe event are unregistered; any other
			// item is ignored.
			if (mUGCItemIdToPath.TryGetValue(item.ID, out string path))
			{
				UnregisterPackage(path);
				mUGCItemIdToPath.Remove(item.ID);
			}
		}

		/// <summary>
		/// Reports the name of the first UGC item tagged with the level's ID, or the not-found
		/// text. When the service is offline, the callback runs at once with that text.
		/// </summary>
		public void GetMissingLevelNameFromProvider(Suid levelId, Action<string> onRequestCompleted)
		{
			if (!mUGCManagementService.IsConnected)
			{
				onRequestCompleted(kMissingLevelNameNotFoundText);
				return;
			}

			int requestID = mUGCManagementService.PrepareRequest();
			mUGCManagementService.QueryAllItemsByKeyValueTag(requestID, kLevelIdTagKey, levelId.ToString());
			// The handler is registered after the query is sent, so a completion for this ID that
			// arrives before this line finds no handler and is ignored.
			AddMissingLevelRequestResultHandler(requestID, (bool isFound, UGCItemInfo itemInfo) =>
			{
				if (isFound)
				{
					onRequestCompleted(itemInfo.Name);
				}
				else
				{
					onRequestCompleted(kMissingLevelNameNotFoundText);
				}
			}
			);
		}

		/// <summary>
		/// Opens the first matching UGC item in the provider's view and reports whether one was
		/// found; when the service is offline it reports false at once.
		/// </summary>
		public void LaunchProviderForMissingLevel(Suid levelId, Action<bool> onRequestCompleted)
		{
			if (!mUGCManagementService.IsConnected)
			{
				onRequestCompleted(false);
				return;
			}

			int requestID = mUGCManagementService.PrepareRequest();
			mUGCManagementService.QueryAllItemsByKeyValueTag(requestID, kLevelIdTagKey, levelId.ToString());
			AddMissingLevelRequestResultHandler(requestID, (bool isFound, UGCItemInfo itemInfo) =>
			{
				if (isFound)
				{
					mUGCManagementService.ViewItem(itemInfo.ID);
				}
				onRequestCompleted(isFound);
			}
			);
		}

		/// <summary>
		/// Completions for request IDs this service did not register are ignored. Only the first
		/// returned item is passed on, and a null or empty result gives false with a default item.
		/// The handler runs before the request is finalized and its entry removed.
		/// </summary>
		private void UGCManagementServiceOnQueryAllItemsByKeyValueTagCompleted(int requestID, IEnumerable<UGCItemInfo> items)
		{
			if (!mMissingLevelRequestResultHandlers.TryGetValue(requestID, out MissingLevelRequestResultHandler resultHandler))
			{
				return;
			}

			if (items != null
				&& items.Any())
			{
				resultHandler(true, items.First());
			}
			else
			{
				resultHandler(false, new UGCItemInfo());
			}

			mUGCManagementService.FinalizeRequest(requestID);
			RemoveMissingLevelRequestResultHandler(requestID);
		}

		void IUse<ICarbonProjectConfig>.Bind(ICarbonProjectConfig service)
		{
			mCarbonProjectConfig = service;
		}

		void IUse<ICarbonProjectConfig>.Unbind(ICarbonProjectConfig service)
		{
			mCarbonProjectConfig = null;
		}

		private readonly Dictionary<Path<HostPathSystem>, PackageMetadataInfoV1> mPackages = new Dictionary<Path<HostPathSystem>, PackageMetadataInfoV1>();

		private readonly Dictionary<UInt64, string> mUGCItemIdToPath = new Dictionary<ulong, string>();

		private ICarbonProjectConfig mCarbonProjectConfig;

		private IUGCManagementService mUGCManagementService;

		private bool mBatchLoading;

		private const string kMissingLevelNameNotFoundText = "";
		public const string kLevelIdTagKey = "level_id";

		public const string kPackageInfoFileName = "package.json";
		public const string kPackageFileName = "Package.zip";

		const string kBundledLevelsAuthorName = "SELRENEX";
	}
}
