/*
 * Holds shared mode and sub-mode identifiers, each a Name built once from a fixed string in the
 * static constructor, so every reader sees the same instances. The setters are private, so outside
 * code cannot replace these values.
 */
using Carbon.Core;

namespace Game.Common.Constants
{
    public static class RuntimeConstants
    {
        public static Name SPCampaignMode { get; private set; }
        public static Name MultiplayerMode { get; private set; }
        public static Name MPCoopSubMode { get; private set; }
        public static Name MPVersusSubMode { get; private set; }
        public static Name MPBattleRoyaleSubMode { get; private set; }
        public static Name ReplayMode { get; private set; }
        public static Name ModdedMode { get; private set; }
        public static Name DebugMode { get; private set; }
        public static Name PrepServiceSubMode { get; private set; }
        public static Name MPStandardVersusMode { get; private set; }

        /// <summary>
        /// Runs once, before any property is first read; editing a string here changes which Name
        /// that property holds for the whole program.
        /// </summary>
        static RuntimeConstants()
        {
            SPCampaignMode = new Name("gamemode-spcampaign");
            MultiplayerMode = new Name("gamemode-multiplayer");
            MPCoopSubMode = new Name("gamemode-mpcoop");
            MPVersusSubMode = new Name("gamemode-mpvs");
            ReplayMode = new Name("gamemode-replay");
            ModdedMode = new Name("gamemode-mods");
            DebugMode = new Name("gamemode-debug");

            MPBattleRoyaleSubMode = new Name("gmda_battleroyale");
            PrepServiceSubMode = new Name("submode-preservice");
            MPStandardVersusMode = new Name("gamemode-mpclassic");
        }

        private sealed class GameTag { }

    }
}
