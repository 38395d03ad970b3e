// Stand-in for the Carbon engine's pooled events (Carbon.Core.Events).
using System.Collections.Generic;

namespace Carbon.Core.Events
{
    public abstract class EventBase
    {
        /// <summary>Resets the event and hands it back to its pool.</summary>
        public abstract void Release();

        protected abstract void OnEventReleased();
    }

    /// <summary>An event raised and handled on one thread, taken from a pool of its own type.</summary>
    public abstract class SynchronousEvent<T> : EventBase where T : SynchronousEvent<T>, new()
    {
        private static readonly Stack<T> sPool = new Stack<T>();

        protected static T Reserve()
        {
            return sPool.Count > 0 ? sPool.Pop() : new T();
        }

        public override void Release()
        {
            OnEventReleased();
            sPool.Push((T)this);
        }
    }

    /// <summary>An event that may cross threads; its pool is shared under a lock.</summary>
    public abstract class AsynchronousEvent<T> : EventBase where T : AsynchronousEvent<T>, new()
    {
        private static readonly Stack<T> sPool = new Stack<T>();

        public static void InitializePool(int count)
        {
            lock (sPool)
            {
                while (sPool.Count < count)
                {
                    sPool.Push(new T());
                }
            }
        }

        public static T Reserve()
        {
            lock (sPool)
            {
                return sPool.Count > 0 ? sPool.Pop() : new T();
            }
        }

        public override void Release()
        {
            OnEventReleased();
            lock (sPool)
            {
                sPool.Push((T)this);
            }
        }
    }

    /// <summary>An event that is sent out of the application component that raised it, as a copy.</summary>
    public abstract class ExternalEvent<T> : AsynchronousEvent<T> where T : ExternalEvent<T>, new()
    {
        public abstract T Clone();
    }
}
