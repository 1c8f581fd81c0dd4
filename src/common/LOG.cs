using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Threading;
using AuthTool.Threads;

namespace ADS.common
{
    /// <summary>
    /// Callers only enqueue; a single background thread appends the lines to console.log.
    /// </summary>
    class LOG
    {
        private static Queue messagequeue;
        private static readonly object startlock = new object();
        private static bool running = true;
        /// <summary>
        /// Resolved on first use of LOG, so CacheUtil.setrunfolder has to run before any log call.
        /// </summary>
        private static string logfolder = CacheUtil.getRunFolder() + "\\bin\\logs\\";
        private static string logpath = logfolder + "console.log";

        private LOG() { }

        public static void error(string message)
        {
            writelog("ERROR", message);
        }

        public static void debug(string message)
        {
            writelog("DEBUG", message);
        }

        public static void info(string message)
        {
            writelog("INFO", message);
        }

        /// <summary>
        /// Ends the writer loop and writes the pending lines at once, as the writer thread is
        /// stopped with the window. No writer is started again, so later messages are queued but
        /// never written.
        /// </summary>
        public static void close()
        {
            running = false;
            if (messagequeue != null)
            {
                writequeue(messagequeue.Count);
            }
        }

        private static void writelog(string tag, string message)
        {
            // Only the folder is made here; the writer's append-mode StreamWriter creates the
            // file.
            if (!File.Exists(logpath))
            {
                Directory.CreateDirectory(logfolder);
            }
            // The first message creates the queue and starts the one writer thread, once even when
            // several threads log first at the same time.
            lock (startlock)
            {
                if (messagequeue == null)
                {
                    messagequeue = new Queue();
                    ThreadsManager.instance().startThread(new ParameterizedThreadStart(writeinfo));
                }
            }
            StringBuilder line = new StringBuilder("(");
            // Each line reads "(yyyy/MM/dd HH:mm:ss.ffff)[TAG]message".
            line.Append(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.ffff"));
            line.Append(")");
            line.Append("[" + tag + "]" + message);
            // The writer dequeues under the same lock.
            lock (messagequeue)
            {
                messagequeue.Enqueue(line.ToString());
            }
        }

        private static void writeinfo(object obj)
        {
            while (running)
            {
                // A pass runs every 150 ms and writes at most 20 lines, about 133 lines a second;
                // anything faster backs up in the queue.
                Thread.Sleep(150);
                writequeue(20);
            }
        }

        /// <summary>
        /// Writes at most max queued lines; the writer thread and close take turns.
        /// </summary>
        private static void writequeue(int max)
        {
            lock (messagequeue)
            {
                int count = messagequeue.Count;
                if (count > 0)
                {
                    // Reopened in append mode for each batch, using the system's default ANSI code
                    // page.
                    using (StreamWriter writer = new StreamWriter(logpath, true, Encoding.Default))
                    {
                        count = count > max ? max : count;
                        for (int i = 0; i < count; i++)
                        {
                            object item = messagequeue.Dequeue();
                            if (item != null)
                            {
                                writer.WriteLine(item);
                            }
                        }
                        writer.Flush();
                    }
                }
            }
        }
    }
}
