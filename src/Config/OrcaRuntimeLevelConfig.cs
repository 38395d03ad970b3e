/*
 * Describes one level at runtime by ID, display name and VFS package, each settable only within
 * the assembly.
 */
using Carbon.Core;
using Carbon.Core.Pipeline;


namespace Game.Common.Config
{
	public class OrcaRuntimeLevelConfig
	{
		public string ID
		{
			get;
			internal set;
		}

		public string Name
		{
			get;
			internal set;
		}

		public VfsPackInfo Package
		{
			get;
			internal set;
		}

		public string CustomDataDir { get; private set; }
	}
}
