/*
 * Discovers packages and lists them with their metadata and levels, and resolves a level ID to its
 * package path or package entry. It also handles levels that are missing locally through a
 * provider, using callback-based requests, and can delete a level. PackagesChanged signals changes
 * to the discovered set, and Bind and Unbind attach or detach a UGC management service.
 */
using Carbon;
using Carbon.Attributes;
using Carbon.Core;
using Carbon.Core.Pipeline;
using Game.Common.Services;
using System;
using System.Collections.Generic;

namespace Game.Common.Pipeline.Packaging
{
    public interface IPackageMetadataService
	{
		event Action PackagesChanged;

		void DiscoverPackages();
		IEnumerable<KeyValuePair<Path<HostPathSystem>, PackageMetadataInfoV1>> ListPackages();
		IEnumerable<LevelMetadataInfo> ListLevels();

		Path<HostPathSystem> GetPackagePathByLevelId(Suid levelId);
		KeyValuePair<Path<HostPathSystem>, PackageMetadataInfoV1> GetPackageByLevelId(Suid levelId);

		// Platform stuff
		void GetMissingLevelNameFromProvider(Suid levelId, Action<string> onRequestCompleted);
		void LaunchProviderForMissingLevel(Suid levelId, Action<bool> onRequestCompleted);
		bool DeleteLevel(Suid levelId);

		void Bind(IUGCManagementService ugcManagementService);
		void Unbind(IUGCManagementService ugcManagementService);
	}
}
