/*
 * Carries an NIS request, an asset descriptor plus a target, as a pooled synchronous event.
 * GetEvent fills a reserved instance, and on release only the asset is set back to kNoAsset.
 */
using System;
using Carbon.Attributes;
using Carbon.Core.Events;
using Carbon.Simulation.Data;

namespace Game.Common
{
    public sealed class TriggerNISEvent : SynchronousEvent<TriggerNISEvent>
    {
        public StreamableAssetDescriptor NISAsset { get; private set; }
        public LevelNISAttributes.NISTarget Target { get; private set; }

        [Obsolete("Parameterless constructor required for pooling; not intended for use from code.")]
        public TriggerNISEvent() { }

        public static TriggerNISEvent GetEvent(StreamableAssetDescriptor nisAsset, LevelNISAttributes.NISTarget target)
        {
            // The instance comes from the base class's Reserve rather than from new, so every
            // field the event exposes has to be assigned here before it is returned.
            TriggerNISEvent evt = Reserve();

            evt.NISAsset = nisAsset;
            evt.Target = target;

            return evt;
        }

        protected override void OnEventReleased()
        {
            NISAsset = StreamableAssetDescriptor.kNoAsset;
        }
    }
}
