/*
 * Presents the levels held by the bound package metadata service and filters them by game mode or
 * by game mode search. Every query calls ListLevels afresh, so results follow the package
 * service's current contents. The package service must be bound before SetUp. From SetUp until
 * TearDown, its PackagesChanged event is forwarded as LevelsChanged. Missing-level lookups pass
 * straight through to it.
 */
using Carbon.Attributes;
using Carbon.Core.Pipeline;
using Carbon.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game.Common.Pipeline.Packaging
{
	public class LevelMetadataService : ILevelMetadataService, IUse<IPackageMetadataService>, ISetUp
	{
		public event Action LevelsChanged;

		public IEnumerable<LevelMetadataInfo> ListLevels()
		{
			return mPackageMetadataService.ListLevels();
		}

		public bool LevelExists(Suid levelId)
		{
			return GetLevelById(levelId) != null;
		}

		/// <summary>
		/// Linear scan that returns the first level with a matching ID, or null if none;
		/// LevelExists relies on that null.
		/// </summary>
		public LevelMetadataInfo GetLevelById(Suid levelId)
		{
			foreach (LevelMetadataInfo level in ListLevels())
			{
				if (level.ID == levelId)
				{
					return level;
				}
			}
			return null;
		}

		public IEnumerable<LevelMetadataInfo> ListLevelsByGameMode(Suid gameModeId, bool excludeTemplates = true)
		{
			var levels = new List<Tuple<LevelMetadataInfo, int>>();

			foreach (var level in ListLevels())
			{
				if (excludeTemplates && level.IsTemplate)
				{
					continue;
				}

				// A level with several entries for the same mode is added once per entry.
				foreach (var levelGameMode in level.GameModes)
				{
					if (levelGameMode.GameModeSuid == gameModeId)
					{
						levels.Add(Tuple.Create(level, levelGameMode.SortOrder));
					}
				}
			}

			// OrderBy is stable, so levels with equal SortOrder keep ListLevels order; with sort
			// orders 3 and 1, the level at 1 comes first.
			return levels.OrderBy(x => x.Item2).Select(x => x.Item1);
		}

		public IEnumerable<LevelMetadataInfo> ListLevelsByGameModeSearch(Suid gameModeSearchId)
		{
			var levels = new List<Tuple<LevelMetadataInfo, int>>();

			foreach (var level in ListLevels())
			{
				// Levels without any game mode searches are skipped rather than iterated.
				if (level.GameModeSearches == null)
				{
					continue;
				}

				foreach (var levelGameMode in level.GameModeSearches)
				{
					if (levelGameMode.GameModeSearchSuid == gameModeSearchId)
					{
						levels.Add(Tuple.Create(level, levelGameMode.SortOrder));
					}
				}
			}

			return levels.OrderBy(x => x.Item2).Select(x => x.Item1);
		}

		public void GetMissingLevelNameFromProvider(Suid levelId, Action<string> onRequestCompleted)
		{
			mPackageMetadataService.GetMissingLevelNameFromProvider(levelId, onRequestCompleted);
		}

		public void LaunchProviderForMissingLevel(Suid levelId, Action<bool> onRequestCompleted)
		{
			mPackageMetadataService.LaunchProviderForMissingLevel(levelId, onRequestCompleted);
		}

		private void PackagesChanged()
		{
			LevelsChanged?.Invoke();
		}

		void IUse<IPackageMetadataService>.Bind(IPackageMetadataService service)
		{
			mPackageMetadataService = service;
		}

		void IUse<IPackageMetadataService>.Unbind(IPackageMetadataService service)
		{
			mPackageMetadataService = null;
		}

		void ISetUp.SetUp()
		{
			mPackageMetadataService.PackagesChanged += PackagesChanged;
		}

		void ISetUp.TearDown()
		{
			mPackageMetadataService.PackagesChanged -= PackagesChanged;
		}

		private IPackageMetadataService mPackageMetadataService;
	}
}
