/*
 * Keeps the run folder and version name that the first setrunfolder call fixes; every later call
 * is ignored.
 */
namespace ADS.common
{
    class CacheUtil
    {
        private static string runfolder = "";
        private static bool once = false;
        private static string app_version = "normal";

        public static void setrunfolder(string path, string version)
        {
            if (once)
            {
                return;
            }
            once = true;
            runfolder = path;
            // Drops the last three characters, so "C:\App\bin" becomes "C:\App\", which keeps its
            // trailing backslash.
            if (path.EndsWith("bin"))
            {
                runfolder = path.Substring(0, path.Length - 3);
            }
            app_version = version;
        }

        public static string getRunFolder()
        {
            return runfolder;
        }

        public static string getVersion()
        {
            return app_version;
        }
    }
}
