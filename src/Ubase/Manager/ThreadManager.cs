/*
 * Starts actions on background threads at below-normal priority, carrying over the caller's
 * culture settings. Threads started with keepInMemory are recorded with their start time in a
 * shared dictionary guarded by a lock. Kill aborts those recorded threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace TELVIDEX.Ubase.Manager
{
    public class ThreadManager
    {
        static Dictionary<Thread, DateTime> threads = new Dictionary<Thread, DateTime>();

        /// <summary>
        /// Aborts every registered thread except the calling one and removes it from the
        /// dictionary. The index steps back after each removal so the next entry is not skipped.
        /// Exceptions from Abort are swallowed, and that thread stays registered.
        /// </summary>
        public static void Kill()
        {
            lock (threads)
            {
                for (int i = 0; i < threads.Count; i++)
                {
                    var item = threads.ElementAt(i);
                    var thread = item.Key;
                    if (thread.ManagedThreadId != Thread.CurrentThread.ManagedThreadId)
                    {
                        try
                        {
                            thread.Abort();
                            threads.Remove(thread);
                            i--;
                        }
                        catch { }
                    }
                }
            }
        }

        public static Thread Start(Action action)
        {
            return Start(action, false);
        }

        /// <summary>
        /// Returns null for a null action. The thread is started before it is registered.
        /// </summary>
        public static Thread Start(Action action, bool keepInMemory)
        {
            if (action == null)
                return null;
            var thread = new Thread(() => { action(); });
            thread.CurrentCulture = Thread.CurrentThread.CurrentCulture;
            thread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            thread.Priority = ThreadPriority.BelowNormal;
            thread.IsBackground = true;
            thread.Start();
            if (keepInMemory)
            {
                // Only registered threads can be killed. The write takes the lock that Kill takes.
                lock (threads)
                {
                    threads.Add(thread, DateTime.Now);
                }
            }
            return thread;
        }
    }
}
