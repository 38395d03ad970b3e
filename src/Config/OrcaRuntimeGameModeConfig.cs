/*
 * Holds one game mode's runtime settings: its ID and attribute config, both settable only within
 * the assembly, plus its custom data and levels directories.
 */
using System.Collections.Generic;
using Carbon.Core;
using Carbon.Core.Pipeline;


namespace Game.Common.Config
{
	public class OrcaRuntimeGameModeConfig
	{
		public string ID
		{
			get;
			internal set;
		}

		public AttributeRuntimeDataConfig Attributes
		{
			get;
			internal set;
		}

		public Path<HostPathSystem> CustomDataDir
		{
			get;
			internal set;
		}

		public Path<HostPathSystem> LevelsDir
		{
			get;
			internal set;
		}

		public IEnumerable<OrcaRuntimeLevelConfig> ListAvailableLevels()
		{
			return null;
		}
	}
}
