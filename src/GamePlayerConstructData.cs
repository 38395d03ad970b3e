/*
 * Holds one construction snapshot for a player: a point in time and the entities constructed.
 */
using System;
using Carbon.Core.Collections;

namespace Game.Common
{
    public class GamePlayerConstructData
    {
        public static int kExpectedConstructedEntities = 500;

        public TimeSpan Time { get; set; }
        public Collection<ConstructionEntitiesData> EntitiesData { get; set; }

        /// <summary>
        /// Starts at zero time with an empty list, so Valid reports false until entries are added.
        /// </summary>
        public GamePlayerConstructData()
        {
            Time = TimeSpan.Zero;
            EntitiesData = new Collection<ConstructionEntitiesData>();
        }

        public GamePlayerConstructData(TimeSpan time, Collection<ConstructionEntitiesData> entitiesData)
        {
            Time = time;
            EntitiesData = entitiesData;
        }

        /// <summary>
        /// False when the list is null or holds no entries.
        /// </summary>
        public bool Valid() { return EntitiesData != null && EntitiesData.Count > 0; }
    }
}
