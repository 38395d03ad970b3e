/*
 * Keeps game data next to the install but moves all writable output under Unity's per-user
 * persistent data folder. It does this by overwriting the output paths that its base constructor
 * set under the game root.
 */
using Carbon;
using Carbon.Core;
using UnityEngine;

namespace Game.Common.Config
{
	public class OrcaStandaloneExternalRuntimeDataConfig : OrcaStandaloneInternalRuntimeDataConfig
	{
        public OrcaStandaloneExternalRuntimeDataConfig(Path<HostPathSystem> unityDataDir)
			: base(unityDataDir)
		{
			PersistenceDir = Path<HostPathSystem>.MakeNormal(Application.persistentDataPath).Canonicalize();

			LogsDir = PersistenceDir.Combine("Logs").Canonicalize();
            ReplaysDir = PersistenceDir.Combine("Replays").Canonicalize();
            StorageDir = PersistenceDir.Combine("Storage").Canonicalize();
            CampaignSavesDir = PersistenceDir.Combine("Campaign").Canonicalize();
        }
	}
}
