/*
 * Match settings given as a map ID plus string key-value option pairs.
 */
namespace Game.Common.UI.DataHooks
{
    using System.Collections.Generic;

    public interface IMatchOptions
    {
        string MapID { get; }
        IEnumerable<KeyValuePair<string, string>> Options { get; }
    }
}
