/*
 * Starts the Windows Forms app only once at a time, using a named mutex built from the entry
 * assembly's full name; a second launch shows a message instead of a second main form.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ADS.common;

namespace ADS
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Must run first: LOG builds its log folder from the run folder in its static fields,
            // and setrunfolder ignores any later call.
            CacheUtil.setrunfolder(Application.StartupPath, "ADS");

            bool createdNew;
            string mutexName = Assembly.GetEntryAssembly().FullName;
            // The mutex is held until the using block ends, so for as long as MainForm runs.
            using (new Mutex(false, mutexName, out createdNew))
            {
                if (createdNew)
                {
                    LanguageUtil.instance();
                    Application.Run(new MainForm());
                }
                else
                {
                    MessageBox.Show("The ADS has been opened!", "Info");
                }
            }
        }
    }
}
