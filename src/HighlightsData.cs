/*
 * Models end-of-game highlights. HighlightsData is one highlight line, and
 * GamePlayerHighlightsData groups a player's produce, kill and damage-suffered highlights.
 * HighlightsDataCollection holds per-entity tallies of units produced, units killed and damage
 * suffered. Each type has a Valid check that decides whether there is anything to show.
 */
using System;
using System.Collections.Generic;
using Carbon.Attributes;
using Carbon.Core.Collections;
using Carbon.Core.Entities;
using Carbon.Core.Numerics.Q64;
using Carbon.Presentation;

namespace Game.Common
{
    public struct HighlightsData : IEquatable<HighlightsData>
    {
        public String PlayerNameLocID;

        public String UnitNameLocID;
        public Real Amount;

        public StreamableAssetDescriptor UnitIcon;

        public HighlightsData(String playerName, String unitName, Real amount, StreamableAssetDescriptor unitIcon)
        {
            // The parameters named playerName and unitName are stored into the LocID fields.
            PlayerNameLocID = playerName;

            UnitNameLocID = unitName;
            Amount = amount;

            UnitIcon = unitIcon;
        }

        public override bool Equals(object obj)
        {
            return obj is HighlightsData && Equals((HighlightsData)obj);
        }

        public bool Equals(HighlightsData other)
        {
            return PlayerNameLocID == other.PlayerNameLocID &&
                   UnitNameLocID == other.UnitNameLocID &&
                   Amount.Equals(other.Amount) &&
                   UnitIcon.Equals(other.UnitIcon);
        }

        /// <summary>
        /// Uses the same four fields as Equals. The multiply-and-add can overflow and wraps in the
        /// default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 1185195080;
            hashCode = hashCode * -1521134295 + EqualityComparer<String>.Default.GetHashCode(PlayerNameLocID);
            hashCode = hashCode * -1521134295 + EqualityComparer<String>.Default.GetHashCode(UnitNameLocID);
            hashCode = hashCode * -1521134295 + EqualityComparer<Real>.Default.GetHashCode(Amount);
            hashCode = hashCode * -1521134295 + EqualityComparer<StreamableAssetDescriptor>.Default.GetHashCode(UnitIcon);
            return hashCode;
        }

        public bool Valid()
        {
            // Amount is not checked, so a highlight with a zero amount still counts as valid if
            // its names and icon are set.
            return !String.IsNullOrEmpty(PlayerNameLocID) && !String.IsNullOrEmpty(UnitNameLocID) && UnitIcon.IsValid();
        }
    }

    public struct HighlightsDataCollection
    {
        public Dictionary<String, Real> EntityProduced;
        public Dictionary<KeyValueTuple<Entity<Pres>, String>, Real> EntitiesKilled;
        public Dictionary<KeyValueTuple<Entity<Pres>, String>, Real> EntitiesDamageSuffered;

        /// <summary>
        /// Each dictionary is copied into a new Dictionary, so later changes to the caller's
        /// dictionaries do not reach this struct. A null argument makes the copy constructor throw
        /// ArgumentNullException.
        /// </summary>
        public HighlightsDataCollection(Dictionary<String, Real> entityProduced, Dictionary<KeyValueTuple<Entity<Pres>, String>, Real> entitiesKilled,
            Dictionary<KeyValueTuple<Entity<Pres>, String>, Real> entitiesDamageSuffered)
        {
            EntityProduced = new Dictionary<string, Real>(entityProduced);
            EntitiesKilled = new Dictionary<KeyValueTuple<Entity<Pres>, String>, Real>(entitiesKilled);
            EntitiesDamageSuffered = new Dictionary<KeyValueTuple<Entity<Pres>, String>, Real>(entitiesDamageSuffered);
        }

        public bool Valid()
        {
            // Requires all three tallies to be present and non-empty. A default-initialized struct
            // has null dictionaries and returns false.
            return EntityProduced != null && EntityProduced.Count > 0 && EntitiesKilled != null && EntitiesKilled.Count > 0 && EntitiesDamageSuffered != null && EntitiesDamageSuffered.Count > 0;
        }

    }

    public class GamePlayerHighlightsData
    {
        public HighlightsData ProduceHighlight;
        public HighlightsData KillHighlight;
        public HighlightsData SufferHighlight;

        public GamePlayerHighlightsData()
        {
            // Each highlight starts as the default struct with null strings, so all three are
            // invalid.
            ProduceHighlight = new HighlightsData();
            SufferHighlight = new HighlightsData();
            KillHighlight = new HighlightsData();
        }

        public GamePlayerHighlightsData(HighlightsData produceHighlight, HighlightsData killHighlight, HighlightsData sufferHighlight)
        {
            ProduceHighlight = produceHighlight;
            SufferHighlight = sufferHighlight;
            KillHighlight = killHighlight;
        }

        /// <summary>
        /// True when at least one of the three highlights is valid.
        /// </summary>
        public bool Valid() { return ProduceHighlight.Valid() || SufferHighlight.Valid() || KillHighlight.Valid(); }
    }
}
