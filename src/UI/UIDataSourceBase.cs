/*
 * Shared root class for the UI data source bases; it holds no state.
 */
namespace Game.Common.UI
{
    public class UIDataSourceBase
    {
        public UIDataSourceBase()
        {
        }
    }
}
