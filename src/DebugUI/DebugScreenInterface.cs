/*
 * Defines a debug screen that has a name and draws its own GUI.
 */
namespace Game.Common.DebugUI
{
	public interface IScreen
	{
		string Name { get; }
		void DrawGUI();
	}
}
