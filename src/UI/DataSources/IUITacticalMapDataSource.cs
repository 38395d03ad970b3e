/*
 * Declares the tactical map contract: three visibility flags for objectives and for friendly or
 * enemy commanders, a toggle for the map, and lists of friendly and enemy commander entities.
 * Unlike most data sources here, the commander getters return a collection instead of filling one
 * that is passed in.
 */
using Carbon.Attributes;
using Carbon.Core.Collections;
using Carbon.Core.Entities;
using Carbon.Presentation;

namespace Game.Common.UI.DataSources
{
    public delegate void TacticalMapStateChanged();

    public interface IUITacticalMapDataSource : IUIDataSource
    {
        bool ShowObjectives { get; }
        bool ShowFriendlyCommanders { get; }
        bool ShowEnemyCommanders { get; }
        void ToggleTacticalMap();
        Collection<Entity<Pres>> GetFriendlyCommanders();
        Collection<Entity<Pres>> GetEnemyCommanders();
    }
}
