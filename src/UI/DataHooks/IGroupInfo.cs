/*
 * A group summary for lists: identity, host name, string metadata pairs, active versus maximum
 * slots, and a float expected quality.
 */
namespace Game.Common.UI.DataHooks
{
    using Carbon.Network;
    using System.Collections.Generic;

    public interface IGroupInfo
    {
        string ID { get; }
        string Name { get; }
        string HostName { get; }
        IEnumerable<KeyValuePair<string, string>> Metadata { get; }
        
        int SlotsActive { get; }
        int SlotsMaximum { get; }

        float ExpectedQuality { get; }
    }
}
