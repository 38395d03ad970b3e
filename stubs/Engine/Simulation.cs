// Stand-in for the Carbon engine's simulation data (Carbon.Simulation and its Data and SaveLoad parts):
// the attribute types and loadout values that Game.Common uses, with the members it uses.
using System;
using System.Collections;
using System.Collections.Generic;
using Carbon.Attributes;
using Carbon.Core.Collections;
using Carbon.Network;
using LitJson;

namespace Carbon.Simulation
{
    public class Replay
    {
    }

    public class StatAttributesBase : ObjectBase
    {
    }

    public enum LoadReplayFileState
    {
    }
}

namespace Carbon.Simulation.SaveLoad
{
    public class CampaignProgressSaveData
    {
    }
}

namespace Carbon.Simulation.Data
{
    public class FeatureFlagAttributes : ObjectBase
    {
        public bool Enabled;

        /// <summary>An item without a flag, or whose flag is on, is available.</summary>
        public static bool CheckAvailable(Reference<FeatureFlagAttributes> featureFlag)
        {
            FeatureFlagAttributes flag = featureFlag;
            return flag == null || flag.Enabled;
        }
    }

    public class EntityBlueprint : ObjectBase
    {
        public List<Reference<ObjectBase>> Elements = new List<Reference<ObjectBase>>();

        public T GetElement<T>() where T : ObjectBase
        {
            foreach (Reference<ObjectBase> element in Elements)
            {
                if (element.ReferenceObject is T found)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class TierTech
    {
        public Reference<ObjectBase> Tech = new Reference<ObjectBase>();
    }

    public class TierTechAttributes : ObjectBase
    {
        public List<TierTech> Tiers = new List<TierTech>();
    }

    public class RosterItemAttributes : ObjectBase
    {
        public Reference<FeatureFlagAttributes> FeatureFlag = new Reference<FeatureFlagAttributes>();
        public Reference<EntityBlueprint> Blueprint = new Reference<EntityBlueprint>();
    }

    public class RosterSlotAttributes
    {
        public Reference<RosterItemAttributes>[] Items = new Reference<RosterItemAttributes>[0];
    }

    public class RosterCategory
    {
        public Suid CategoryID;
        public List<RosterSlotAttributes> RosterSlots = new List<RosterSlotAttributes>();
    }

    public class RosterCollectionAttributes : ObjectBase
    {
        public static readonly Suid kCommanderCategoryID = Suid.Parse("Commander");
        public static readonly Suid kUnitsCategoryID = Suid.Parse("Units");

        public Reference<FactionAttributes> Faction = new Reference<FactionAttributes>();
        public bool HideInLobby;
        public List<RosterCategory> AvailableRoster = new List<RosterCategory>();
    }

    public class FactionAttributes : ObjectBase
    {
        public Reference<RosterCollectionAttributes> Roster = new Reference<RosterCollectionAttributes>();
    }

    public class DefaultLoadoutDisplayNameAttributes : ObjectBase
    {
        /// <summary>The localization key of the name; it formats with the loadout's index.</summary>
        public string DisplayName;
    }

    /// <summary>An object that a level's lazy layer references name.</summary>
    public class LevelLayerAttributes : ObjectBase
    {
    }

    public class LevelAttributes : ObjectBase
    {
        public Reference AudioLayerRef;
        public Reference DecalLayerRef;
        public Reference HideTerrainLayerRef;
        public Reference PathfindingLayerRef;
        public Reference SplatLayerRef;
        public Reference UnbuildableLayerRef;
        public Reference PlacedEntitiesLayer;
        public Reference SplineLayerRef;
        public Reference SetDecorationRef;
        public Reference TerrainLayerRef;

        [JsonIgnore]
        public byte[] LevelBinaryChunk;
        [JsonIgnore]
        public string LevelBinaryPath;
    }

    public class LevelNISAttributes : ObjectBase
    {
        public enum NISTarget
        {
        }
    }

    public class TagsTelemetryKvp
    {
        public Reference<FactionAttributes> SpecialFactionAttr = new Reference<FactionAttributes>();
        public Reference<ObjectBase> StructureTagsAttr = new Reference<ObjectBase>();
        public string TelemetryString;
    }

    public class TagsTelemetryKvpAttributes : ObjectBase
    {
        public List<TagsTelemetryKvp> TagsKvps = new List<TagsTelemetryKvp>();

        /// <summary>The telemetry name of a structure's tags: the faction's own entry first, else the shared one, else empty.</summary>
        public string GetTelemetryString(Suid faction, Suid structureTags)
        {
            string shared = string.Empty;
            foreach (TagsTelemetryKvp kvp in TagsKvps)
            {
                if (kvp.StructureTagsAttr.ReferenceID != structureTags)
                {
                    continue;
                }
                if (kvp.SpecialFactionAttr.ReferenceObject == null)
                {
                    shared = kvp.TelemetryString;
                }
                else if (kvp.SpecialFactionAttr.ReferenceID == faction)
                {
                    return kvp.TelemetryString;
                }
            }
            return shared;
        }
    }

    public class TagsLookup : ObjectBase
    {
        public Reference<ObjectBase> HQTagsAttr = new Reference<ObjectBase>();
    }

    public class SearchAttributesLookup : ObjectBase
    {
    }

    public class FactionAttributesLookUp : ObjectBase
    {
    }

    public class GameStatsLookup : ObjectBase
    {
    }

    public class AbilityAttributes : ObjectBase
    {
    }

    public class GameAttributes : ObjectBase
    {
    }

    public class GameModeConfigLookupAttribute : ObjectBase
    {
    }

    public class GameModeDefinitionAttribute : ObjectBase
    {
    }

    public enum PlayerType
    {
        Human,
        AI
    }

    public struct DLCPackID
    {
    }

    public struct StartLocationInfo
    {
    }

    public class PlayerLoadoutCollection
    {
    }

    public struct PlayerLoadoutRosterItem : IEquatable<PlayerLoadoutRosterItem>
    {
        public static readonly PlayerLoadoutRosterItem Empty = new PlayerLoadoutRosterItem(Suid.Empty);

        public Suid ItemID { get; set; }

        [JsonIgnore]
        public EntityBlueprint BlueprintItem { get; set; }

        public PlayerLoadoutRosterItem(Suid itemID)
        {
            ItemID = itemID;
            BlueprintItem = null;
        }

        public PlayerLoadoutRosterItem(RosterItemAttributes item)
        {
            ItemID = item.ID;
            BlueprintItem = item.Blueprint;
        }

        public bool Equals(PlayerLoadoutRosterItem other)
        {
            return ItemID == other.ItemID;
        }

        public override bool Equals(object obj)
        {
            return obj is PlayerLoadoutRosterItem && Equals((PlayerLoadoutRosterItem)obj);
        }

        public override int GetHashCode()
        {
            return ItemID.GetHashCode();
        }
    }

    /// <summary>A loadout: a faction, a commander and seven units. Equal when all of those are.</summary>
    public class PlayerLoadoutRoster : IEquatable<PlayerLoadoutRoster>
    {
        public static readonly PlayerLoadoutRoster kEmptyRoster = new PlayerLoadoutRoster();

        public Suid Faction { get; set; }
        public PlayerLoadoutRosterItem Commander { get; set; }
        public PlayerLoadoutRosterItem[] Units { get; set; } = new PlayerLoadoutRosterItem[7];

        public static PlayerLoadoutRoster CreateFrom(PlayerLoadoutRoster other)
        {
            var roster = new PlayerLoadoutRoster();
            roster.Copy(other);
            return roster;
        }

        public void Copy(PlayerLoadoutRoster other)
        {
            Faction = other.Faction;
            Commander = other.Commander;
            Units = (PlayerLoadoutRosterItem[])other.Units.Clone();
        }

        public bool Equals(PlayerLoadoutRoster other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            return Faction == other.Faction && Commander.Equals(other.Commander) && ((IStructuralEquatable)Units).Equals(other.Units, EqualityComparer<PlayerLoadoutRosterItem>.Default);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PlayerLoadoutRoster);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Faction, Commander, ((IStructuralEquatable)Units).GetHashCode(EqualityComparer<PlayerLoadoutRosterItem>.Default));
        }

        public static bool operator ==(PlayerLoadoutRoster lhs, PlayerLoadoutRoster rhs)
        {
            return ReferenceEquals(lhs, null) ? ReferenceEquals(rhs, null) : lhs.Equals(rhs);
        }

        public static bool operator !=(PlayerLoadoutRoster lhs, PlayerLoadoutRoster rhs)
        {
            return !(lhs == rhs);
        }
    }

    /// <summary>A saved loadout with its display name.</summary>
    public class PlayerLoadoutRosterEntry
    {
        public PlayerLoadoutRoster Loadout { get; set; }
        public string DisplayName { get; set; }

        public PlayerLoadoutRosterEntry()
        {
        }

        public PlayerLoadoutRosterEntry(PlayerLoadoutRoster loadout, string displayName)
        {
            Loadout = loadout;
            DisplayName = displayName;
        }

        public static PlayerLoadoutRosterEntry CreateFrom(PlayerLoadoutRosterEntry other)
        {
            return new PlayerLoadoutRosterEntry(PlayerLoadoutRoster.CreateFrom(other.Loadout), other.DisplayName);
        }
    }

    public struct PlayerLoadoutSlot
    {
        public static readonly PlayerLoadoutSlot kDefaultPlayerLoadout = new PlayerLoadoutSlot(NetworkPlayerID.kInvalidID, PlayerType.Human, PlayerLoadoutRoster.kEmptyRoster);

        public NetworkPlayerID NetworkPlayerID;
        public PlayerType PlayerType;
        public PlayerLoadoutRoster Roster;

        public PlayerLoadoutSlot(NetworkPlayerID networkPlayerID, PlayerType playerType, PlayerLoadoutRoster roster)
        {
            NetworkPlayerID = networkPlayerID;
            PlayerType = playerType;
            Roster = roster;
        }
    }
}
