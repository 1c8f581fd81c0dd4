/*
 * Drives the console end to end on a real window and real server scripts. The one-time setup
 * builds a fresh install folder, points the run folder at its bin, saves English as the language
 * and copies the stub server folder in. Each test then opens a new window, reaches its private
 * controls, handlers and ServerManager through reflection, and waits on worker threads by polling
 * while pumping window messages. The tests depend on their order: the server state left by one is
 * the starting state of the next, and the last upgrade disposes the window.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ADS.common;
using ADS.threads;
using AuthTool.Threads;
using ICSharpCode.SharpZipLib.Zip;
using NUnit.Framework;

namespace ADS.Tests
{
    /// <summary>
    /// Joins the console as Program does: a new install folder whose bin is the run folder's, the
    /// saved language read first, then the main window. The tests share that process-wide state
    /// and port 8586, so they run in order; the last one closes the console through an upgrade.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class ConsoleTests
    {
        /// <summary>
        /// Static, so every test shares one install folder; the "N" Guid adds 32 hex digits, so
        /// each run gets a folder of its own.
        /// </summary>
        private static readonly string install = Path.Combine(Path.GetTempPath(), "ads-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly string digital = Path.Combine(install, ConstantsKey.digitalFolder);
        private MainForm form;

        [OneTimeSetUp]
        public void startConsole()
        {
            Directory.CreateDirectory(Path.Combine(install, "bin"));
            CacheUtil.setrunfolder(Path.Combine(install, "bin"), "ADS");
            // The language is saved before LanguageUtil.instance() is first called, so the window
            // starts in English even if the user's saved setting was "cn".
            Properties.Settings.Default.lang = "en";
            Properties.Settings.Default.Save();
            LanguageUtil.instance();
            string folder = TestContext.CurrentContext.TestDirectory;
            // Walks up from the test output folder until a parent holds "stubs"; if no parent
            // does, GetDirectoryName reaches null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(folder, "stubs")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            // Needs a cp command on the path. Tests change only this copy, so the shutdown.bat
            // rewritten later never touches the stubs.
            Process.Start("cp", "-r \"" + Path.Combine(folder, "stubs", "ADSDigital") + "\" \"" + install + "\"").WaitForExit();
        }

        [SetUp]
        public void openWindow()
        {
            // A new window per test also means a new ServerManager, since the manager is a field
            // of the window.
            form = new MainForm();
            form.Show();
            Application.DoEvents();
        }

        [TearDown]
        public void hideWindow()
        {
            // The last test ends with the window disposed by exitWindow, and hiding a disposed
            // form would throw.
            if (!form.IsDisposed)
            {
                form.Hide();
            }
        }

        [Test, Order(1)]
        public void windowOpensInTheSavedLanguageWithTheServerStopped()
        {
            // Start and stop are judged only by whether this port listens, so a port already in
            // use would make later results meaningless.
            Assert.That(OSUtil.checkport(ConstantsKey.web_port), Is.False, "port 8586 must be free for these tests");
            Assert.That(get<Label>("appname_label").Text, Is.EqualTo("ADS Console"));
            Assert.That(get<Label>("version_value_label").Text, Is.EqualTo("V1.0.0"));
            Assert.That(get<Button>("startserver_button").Text, Is.EqualTo("Start"));
            Assert.That(form.Running, Is.False);
            // The clock can only tick while waitFor pumps messages, which gives the window's timer
            // a chance to fire.
            Assert.That(waitFor(() => get<Label>("timer_label").Text.Length > 0, 3), "the clock ticks");
        }

        [Test, Order(2)]
        public void languageLinksRelabelTheWindowAndSaveTheSetting()
        {
            // call passes a null sender and null event args, so this works only while the handlers
            // ignore both.
            call("linkLabel1_LinkClicked");
            Assert.That(get<Label>("appname_label").Text, Is.EqualTo("ADS 控制台"));
            Assert.That(get<Button>("startserver_button").Text, Is.EqualTo("启动服务"));
            Assert.That(get<Button>("update_button").Text, Is.EqualTo("升级"));
            Properties.Settings.Default.Reload();
            Assert.That(Properties.Settings.Default.lang, Is.EqualTo("cn"));

            call("linkLabel2_LinkClicked");
            Assert.That(get<Label>("appname_label").Text, Is.EqualTo("ADS Console"));
            Assert.That(get<LinkLabel>("log_linkLabel").Text, Is.EqualTo("Open log"));
            Properties.Settings.Default.Reload();
            Assert.That(Properties.Settings.Default.lang, Is.EqualTo("en"));
        }

        [Test, Order(3)]
        public void logLinesReachConsoleLog()
        {
            string line = "a test line " + Guid.NewGuid();
            LOG.info(line);
            Assert.That(waitFor(() => readLog().Contains("[INFO]" + line), 5));

            // Lines logged from several threads at once all arrive.
            string text = "from a thread " + Guid.NewGuid();
            // The event holds all four threads until Set, so their writes overlap as much as
            // possible.
            ManualResetEvent go = new ManualResetEvent(false);
            Thread[] threads = new Thread[4];
            for (int i = 0; i < threads.Length; i++)
            {
                threads[i] = new Thread(() =>
                {
                    go.WaitOne();
                    for (int j = 0; j < 200; j++)
                    {
                        LOG.debug(text);
                    }
                });
                threads[i].Start();
            }
            go.Set();
            foreach (Thread thread in threads)
            {
                thread.Join();
            }
            // 4 threads × 200 lines gives 800. Counting matching lines after a split on '\n' also
            // fails if two writes share one line, because that line would count once.
            Assert.That(waitFor(() => readLog().Split('\n').Count(l => l.Contains("[DEBUG]" + text)) == 800, 15));
        }

        [Test, Order(4)]
        public void messageBoxMenuClearsIt()
        {
            form.printLog("a line");
            // Waits for the line to appear instead of reading the text box at once.
            Assert.That(waitFor(() => messages().Length > 0, 2));
            call("清除日志ToolStripMenuItem_Click");
            Assert.That(messages(), Is.Empty);
        }

        [Test, Order(5)]
        public void minimisingShowsTheTrayIcon()
        {
            Assert.That(get<NotifyIcon>("notifyIcon_ads").Visible, Is.False);
            call("min_button_Click");
            Assert.That(get<NotifyIcon>("notifyIcon_ads").Visible, Is.True);
        }

        [Test, Order(6)]
        public void startButtonBringsTheServerUpAndStopEndsIt()
        {
            Button button = get<Button>("startserver_button");
            button.PerformClick();
            // 65 seconds covers waitport's 60 one-second checks plus a margin. The button must
            // also be enabled again, which shows the worker has finished.
            Assert.That(waitFor(() => form.Running && button.Enabled, 65));
            Assert.That(OSUtil.checkport(ConstantsKey.web_port), Is.True);
            Assert.That(button.Text, Is.EqualTo("Stop"));

            // A stop script that prints more than a pipe holds.
            string shutdown = Path.Combine(digital, "shutdown.bat");
            File.WriteAllText(shutdown, File.ReadAllText(shutdown).Replace("exit 0", "head -c 200000 /dev/zero\nexit 0"));
            // Calls the manager directly, so the stop does not depend on the button's click
            // handler.
            get<ServerManager>("manager").stop();
            Assert.That(waitFor(() => !form.Running && button.Enabled, 65));
            Assert.That(OSUtil.checkport(ConstantsKey.web_port), Is.False);
            Assert.That(button.Text, Is.EqualTo("Start"));
        }

        [Test, Order(7)]
        public void startWithoutTheServerFolderEndsInTheStartState()
        {
            // With the folder gone, the start script is missing. The start ends only after
            // waitport's full minute and leaves the window in its stopped state.
            Directory.Move(digital, digital + ".away");
            try
            {
                Button button = get<Button>("startserver_button");
                button.PerformClick();
                // Checked right after the click, before the worker thread enables the button
                // again.
                Assert.That(button.Enabled, Is.False);
                Assert.That(waitFor(() => button.Enabled, 65));
                Assert.That(form.Running, Is.False);
                Assert.That(button.Text, Is.EqualTo("Start"));
                Assert.That(messages(), Does.Contain("failed to start"));
            }
            finally
            {
                // Put back even on failure, because the upgrade tests need the server folder.
                Directory.Move(digital + ".away", digital);
            }
        }

        [Test, Order(8)]
        public void patchMadeOverALargerFileHoldsOnlyItsOwnEntries()
        {
            string patchfile = makePatch(null);
            // Overwrites the patch with 100000 zero bytes, larger than the archive. Zipping over
            // it must replace the file, not leave old bytes after the new entries.
            File.WriteAllBytes(patchfile, new byte[100000]);
            // Removing the extension gives back the folder that makePatch zipped.
            ZipUtil.ZipFiles(Path.ChangeExtension(patchfile, null), patchfile, 0, null, null);
            using (ZipFile zip = new ZipFile(patchfile))
            {
                Assert.That(zip.Count, Is.EqualTo(1));
            }
        }

        [Test, Order(9)]
        public void patchWithTheWrongPasswordLeavesTheConsoleOpen()
        {
            // The server is stopped here, so the upgrade skips shutdown and fails while unpacking.
            // It must copy nothing into the server folder.
            upgrade(makePatch("not the password"));
            Assert.That(waitFor(() => get<Button>("update_button").Enabled, 10));
            Assert.That(form.IsDisposed, Is.False);
            Assert.That(messages(), Does.Contain("the upgrade failed"));
            Assert.That(File.Exists(Path.Combine(digital, "new.jpg")), Is.False);
        }

        [Test, Order(10)]
        public void patchStopsTheServerGetsItsFilesInAndClosesTheConsole()
        {
            // Starting the server first makes the upgrade take its shutdown branch before it
            // copies.
            get<ServerManager>("manager").start();
            Assert.That(waitFor(() => form.Running, 65));

            upgrade(makePatch(ConstantsKey.zippwd));
            Assert.That(waitFor(() => form.IsDisposed, 65), "the console closes itself");
            Assert.That(OSUtil.checkport(ConstantsKey.web_port), Is.False);
            Assert.That(File.ReadAllText(Path.Combine(digital, "new.jpg")), Is.EqualTo("patched"));
            // The patch folder must still exist for this check; only its contents are cleared.
            Assert.That(Directory.GetFileSystemEntries(Path.Combine(install, ConstantsKey.patchname)), Is.Empty);
            Assert.That(readLog(), Does.Contain("the upgrade is done").And.Contain("Closed the ADS Console"));
        }

        /// <summary>
        /// What the window does once the upgrade is confirmed.
        /// </summary>
        private void upgrade(string patchfile)
        {
            get<Button>("update_button").Enabled = false;
            // updatebypatchfile takes an object, so it fits ParameterizedThreadStart and receives
            // the patch path as the thread parameter.
            ThreadsManager.instance().startThread(new ParameterizedThreadStart(get<ServerManager>("manager").updatebypatchfile), patchfile);
        }

        private static string makePatch(string password)
        {
            // A folder name of its own per call, so patches made by different tests never share
            // files.
            string folder = Path.Combine(install, "made-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "new.jpg"), "patched");
            // The archive is written beside the folder, named like it plus ".azld".
            string patchfile = folder + ".azld";
            ZipUtil.ZipFiles(folder, patchfile, 0, password, null);
            return patchfile;
        }

        private static string readLog()
        {
            string logfile = Path.Combine(install, "bin", "logs", "console.log");
            if (!File.Exists(logfile))
            {
                return "";
            }
            // FileShare.ReadWrite lets the file open while the logger still holds it open for
            // writing.
            using (StreamReader reader = new StreamReader(new FileStream(logfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        private static bool waitFor(Func<bool> done, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 50 ms and pumps messages, so calls from worker threads onto the UI
            // thread can run. Sixty-five seconds is about 1300 polls.
            while (!done() && watch.Elapsed.TotalSeconds < seconds)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Checks once more after the time runs out, so a condition met during the last sleep
            // still counts.
            return done();
        }

        private string messages()
        {
            return get<TextBox>("message_textBox").Text;
        }

        private T get<T>(string field)
        {
            // Returns a private instance field of the current window by name. A misspelled name
            // makes GetField return null and this call throw.
            return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private void call(string handler)
        {
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
        }
    }
}
