/*
 * Declares a user interface data source contract that has no members and extends no other
 * interface.
 */
namespace Game.Common.UI.DataSources
{
    public interface IUIDataSource
    {
    }
}
