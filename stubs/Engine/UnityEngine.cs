// Stand-in for UnityEngine: the texture type, the persistent data folder, and the main thread's
// SynchronizationContext that Unity installs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    public class Texture2D
    {
    }

    public static class Application
    {
        /// <summary>A per-user folder for the game's data; its host may point it elsewhere.</summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Crossfire Legion");
    }

    /// <summary>
    /// Work posted to it from any thread runs on the main thread when the player loop (here, its host)
    /// executes the pending tasks.
    /// </summary>
    public sealed class UnitySynchronizationContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> mPending = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();

        public override void Post(SendOrPostCallback work, object state)
        {
            mPending.Enqueue(new KeyValuePair<SendOrPostCallback, object>(work, state));
        }

        /// <summary>Runs the work posted so far; false when there was none.</summary>
        public bool ExecuteTasks()
        {
            bool ran = false;
            while (mPending.TryDequeue(out KeyValuePair<SendOrPostCallback, object> work))
            {
                work.Key(work.Value);
                ran = true;
            }
            return ran;
        }
    }
}
