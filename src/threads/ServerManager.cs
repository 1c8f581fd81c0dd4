using System;
using System.IO;
using System.Threading;
using ADS.common;
using AuthTool.Threads;

namespace ADS.threads
{
    /// <summary>
    /// Starts and stops the server in the ADSDigital folder and applies patch files to it, off the
    /// UI thread. It talks back only through MainForm's public members.
    /// </summary>
    class ServerManager
    {
        private MainForm form;

        public ServerManager(MainForm form)
        {
            this.form = form;
        }

        private static string getDigitalFolder()
        {
            return Path.Combine(CacheUtil.getRunFolder(), ConstantsKey.digitalFolder);
        }

        /// <summary>
        /// Returns at once; the start script runs on a worker thread.
        /// </summary>
        public void start()
        {
            ThreadsManager.instance().startThread(new ParameterizedThreadStart(startserver));
        }

        /// <summary>
        /// Returns at once; the stop script runs on a worker thread.
        /// </summary>
        public void stop()
        {
            ThreadsManager.instance().startThread(new ParameterizedThreadStart(stopserver));
        }

        public void openLog()
        {
            OSUtil.openFile(Path.Combine(CacheUtil.getRunFolder(), "bin", "logs"));
        }

        private void startserver(object obj)
        {
            try
            {
                // A missing script gives "" and no error, so it ends as a start that never came up.
                OSUtil.runBatfile(Path.Combine(getDigitalFolder(), "startup.bat"), false);
                if (waitport(true))
                {
                    print("-- the ADS has started --");
                    form.switchForm_delegate(false);
                }
                else
                {
                    print("-- failed to start the ADS: port " + ConstantsKey.web_port + " is not listening --");
                    form.switchForm_delegate(true);
                }
            }
            catch (Exception ex)
            {
                print("-- failed to start the ADS: " + ex.Message);
                form.switchForm_delegate(true);
            }
            form.enableForm_delegate(true);
        }

        private void stopserver(object obj)
        {
            try
            {
                shutdown();
            }
            catch (Exception ex)
            {
                print("-- failed to stop the ADS: " + ex.Message);
                form.switchForm_delegate(false);
            }
            form.enableForm_delegate(true);
        }

        /// <summary>
        /// Runs the stop script and waits for the port to close. True when it closed.
        /// </summary>
        private bool shutdown()
        {
            OSUtil.runBatfile(Path.Combine(getDigitalFolder(), "shutdown.bat"), true);
            bool stopped = waitport(false);
            if (stopped)
            {
                print("-- the ADS has stopped --");
            }
            else
            {
                print("-- failed to stop the ADS: port " + ConstantsKey.web_port + " is still listening --");
            }
            form.switchForm_delegate(stopped);
            return stopped;
        }

        /// <summary>
        /// Looks at the web port once a second for up to a minute. True once it is in the wanted
        /// state.
        /// </summary>
        private static bool waitport(bool listening)
        {
            for (int i = 0; i < 60; i++)
            {
                if (OSUtil.checkport(ConstantsKey.web_port) == listening)
                {
                    return true;
                }
                Thread.Sleep(1000);
            }
            return OSUtil.checkport(ConstantsKey.web_port) == listening;
        }

        /// <summary>
        /// Stops a running server, unpacks the patch into the patch folder, copies that over the
        /// server folder and empties it again, then closes the console. A failure leaves the
        /// console open with its buttons enabled.
        /// </summary>
        public void updatebypatchfile(object filename)
        {
            string patchfolder = Path.Combine(CacheUtil.getRunFolder(), ConstantsKey.patchname);
            try
            {
                if (form.Running && !shutdown())
                {
                    throw new Exception("the ADS is still running");
                }
                form.updateprocess(30);
                print("-- unpacking the patch file " + filename);
                ZipUtil.UnZipFiles((string)filename, patchfolder, ConstantsKey.zippwd);
                form.updateprocess(60);
                print("-- copying the patch into " + getDigitalFolder());
                OSUtil.ProcessXcopy(patchfolder, getDigitalFolder());
                form.updateprocess(90);
                print("-- clearing the patch folder");
                OSUtil.clearFolder(patchfolder);
                form.updateprocess(100);
                print("-- the upgrade is done, the console closes --");
                form.exitWindow();
            }
            catch (Exception ex)
            {
                print("-- the upgrade failed: " + ex.Message);
                form.enableForm_delegate(true);
            }
        }

        private void print(string message)
        {
            form.printLog(message);
            LOG.info(message);
        }
    }
}
