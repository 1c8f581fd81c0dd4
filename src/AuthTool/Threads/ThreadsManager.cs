using System.Collections.Generic;
using System.Threading;

namespace AuthTool.Threads
{
    /// <summary>
    /// Starts the console's worker threads and keeps them, so that clearThread can stop them all
    /// once the main window has closed.
    /// </summary>
    class ThreadsManager
    {
        private static ThreadsManager manager = new ThreadsManager();
        private List<Thread> threads = new List<Thread>();

        private ThreadsManager() { }

        public static ThreadsManager instance()
        {
            return manager;
        }

        public void startThread(ParameterizedThreadStart start)
        {
            startThread(start, null);
        }

        /// <summary>
        /// Background threads, so that none keeps the process alive after the window has gone.
        /// </summary>
        public void startThread(ParameterizedThreadStart start, object parameter)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            lock (threads)
            {
                threads.Add(thread);
            }
            thread.Start(parameter);
        }

        /// <summary>
        /// Aborts every kept thread that is still running and forgets them all.
        /// </summary>
        public void clearThread()
        {
            lock (threads)
            {
                foreach (Thread thread in threads)
                {
                    if (thread.IsAlive)
                    {
                        thread.Abort();
                    }
                }
                threads.Clear();
            }
        }
    }
}
