/*
 * Defines user preferences that can be saved and loaded on demand.
 */
namespace Game.Common.Persistence
{
    public interface IUserPreferences
	{
		void Save();
		void Load();
	}
}
