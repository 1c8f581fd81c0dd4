/*
 * Windows helpers that check listening ports and running processes, and kill processes by exact
 * name, by name substring, or by the PIDs that netstat shows on given ports. Other helpers read
 * and write string values under HKLM, run batch files and cmd commands and return their output,
 * write text files, copy trees with xcopy, and empty folders. Most of them catch exceptions and
 * report false or an empty string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using Microsoft.Win32;

namespace ADS.common
{
    class OSUtil
    {
        public static bool checkport(int port)
        {
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            // Only listening sockets count: a port held by an outgoing or established connection
            // alone gives false.
            IPEndPoint[] listeners = properties.GetActiveTcpListeners();
            foreach (IPEndPoint endPoint in listeners)
            {
                if (endPoint.Port == port)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool checkprocess(string processname)
        {
            try
            {
                foreach (Process process in Process.GetProcesses())
                {
                    // ProcessName has no ".exe" and the comparison is exact and case-sensitive;
                    // any failure while listing processes also gives false.
                    if (process.ProcessName.Equals(processname))
                    {
                        return true;
                    }
                }
            }
            catch (Exception) { }
            return false;
        }

        public static bool killprocess(string processname)
        {
            try
            {
                foreach (Process process in Process.GetProcesses())
                {
                    // Only the first matching process is killed before returning true; others with
                    // the same name keep running.
                    if (process.ProcessName.Equals(processname))
                    {
                        process.Kill();
                        return true;
                    }
                }
            }
            catch (Exception) { }
            return false;
        }

        public static bool killprocessBytag(string tagname)
        {
            try
            {
                if (string.IsNullOrEmpty(tagname))
                {
                    return false;
                }
                // A tag of " Foo " becomes "foo" and matches both "foobar" and "myfoo". Every
                // match is killed, but the first failing Kill returns false and leaves the later
                // matches alive.
                tagname = tagname.Trim().ToLower();
                foreach (Process process in Process.GetProcesses())
                {
                    if (process.ProcessName.ToLower().Contains(tagname))
                    {
                        process.Kill();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool killprocessByport(int[] ports)
        {
            try
            {
                // Ports 8586 and 3366 give
                // netstat -ano|findstr /R /C:"TCP *[^ ]*:8586 " /C:"TCP *[^ ]*:3366 ". Each /C: is
                // one alternative, matched only as a whole port in the local address column, so
                // longer ports and connections to a remote port are not matched.
                StringBuilder order = new StringBuilder("netstat -ano|findstr /R");
                // One /C: alternative per port, in array order; an empty array leaves findstr with
                // no search string.
                for (int i = 0; i < ports.Length; i++)
                {
                    order.Append(" /C:\"TCP *[^ ]*:" + ports[i] + " \"");
                }
                string output = runCMDorder_new2(order.ToString());
                // Empty output means nothing holds those ports, which counts as success.
                if (string.IsNullOrEmpty(output) || output.Trim().Length == 0)
                {
                    return true;
                }
                // Splits on each of the characters T, C and P, not on the word. A "LISTENING
                // 4321" row leaves the piece "ENING       4321" and an "ESTABLISHED 4321" row the
                // piece "ABLISHED    4321"; the first word after the state is the PID.
                string[] parts = output.Split("TCP".ToCharArray());
                string part = "";
                List<int> killed = new List<int>();
                for (int i = 0; parts != null && i < parts.Length; i++)
                {
                    part = parts[i];
                    // Pieces that start with neither word are skipped, so other text in the output
                    // and rows in other states are never killed.
                    if (!string.IsNullOrEmpty(part) && (part.StartsWith("ENING") || part.StartsWith("ABLISHED")))
                    {
                        // "ENING       4321" gives Substring(5) "       4321", then Trim gives
                        // "4321" and Split()[0] gives "4321", which parses to 4321; an "ABLISHED"
                        // piece skips 8 characters instead.
                        int pid = int.Parse(part.Substring(part.StartsWith("ENING") ? 5 : 8).Trim().Split()[0]);
                        // A PID that shows up on several rows, such as one listening and one
                        // established, is killed only once.
                        if (!killed.Contains(pid))
                        {
                            killed.Add(pid);
                            Process.GetProcessById(pid).Kill();
                        }
                    }
                }
                return true;
            }
            catch (Exception) { }
            // Any parse, lookup or kill failure lands here, and PIDs killed before it stay killed.
            return false;
        }

        public static bool writeRegistryValue(string path, string key, string value)
        {
            RegistryKey registryKey = null;
            try
            {
                // CreateSubKey opens the path under HKLM, or creates it if missing, and the value
                // is stored as a string.
                registryKey = Registry.LocalMachine.CreateSubKey(path, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (registryKey != null)
                {
                    registryKey.SetValue(key, value);
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Failures are only printed to the console and return false; the finally block
                // closes the key on every path.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                if (registryKey != null)
                {
                    registryKey.Close();
                }
            }
            return false;
        }

        public static string readRegistryValue(string path, string key)
        {
            RegistryKey registryKey = null;
            try
            {
                // The key is opened writable, so a missing path, a missing value, or a failure to
                // open it all return the same empty string as a value that is really empty.
                registryKey = Registry.LocalMachine.OpenSubKey(path, true);
                if (registryKey != null && registryKey.GetValue(key) != null)
                {
                    return registryKey.GetValue(key).ToString();
                }
            }
            catch (Exception) { }
            finally
            {
                if (registryKey != null)
                {
                    registryKey.Close();
                }
            }
            return "";
        }

        public static string runBatfile(string file, bool wait)
        {
            FileInfo fileInfo = new FileInfo(file);
            if (!fileInfo.Exists)
            {
                // A missing file is never started and gives an empty string.
                return "";
            }
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = file;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            // The script runs in its own folder, so relative paths inside it resolve there.
            startInfo.WorkingDirectory = fileInfo.DirectoryName;
            Process process = new Process();
            process.StartInfo = startInfo;
            process.Start();
            string output = "";
            // Without wait, nothing is read and an empty string is returned; Close releases the
            // handle and leaves the script running.
            if (wait)
            {
                // Read before waiting, or a script with more output than the pipe holds never exits.
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }
            process.Close();
            return output;
        }

        public static string runCMDorder(string cmd)
        {
            Process process = new Process();
            process.StartInfo.FileName = "cmd.exe";
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardInput = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();
            // "&exit" makes cmd quit after the command, so ReadToEnd below can reach end of
            // stream.
            process.StandardInput.WriteLine(cmd + "&exit");
            // Turning AutoFlush on flushes the line already written, which is what sends it to
            // cmd.
            process.StandardInput.AutoFlush = true;
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        public static string runCMDorder_new(string cmd)
        {
            using (Process process = new Process())
            {
                // Runs netstat.exe directly with fixed arguments and returns its standard output
                // once it exits.
                process.StartInfo.FileName = "netstat.exe";
                process.StartInfo.Arguments = "-ano|findstr :49467";
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                process.Close();
                return output;
            }
        }

        public static string runCMDorder_new2(string cmd)
        {
            using (Process process = new Process())
            {
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                process.StandardInput.WriteLine(" " + cmd);
                // Exit is sent as its own line, and the output stream ends when cmd quits.
                process.StandardInput.WriteLine("exit");
                StreamReader reader = process.StandardOutput;
                string output = "";
                string line = reader.ReadLine();
                // Lines are read until the pipe closes and rejoined with CRLF, so the result ends
                // with a line break.
                while (line != null)
                {
                    output = output + line + "\r\n";
                    line = reader.ReadLine();
                }
                process.WaitForExit();
                process.Close();
                reader.Close();
                return output;
            }
        }

        public static bool createBatfile(string filepath, string context)
        {
            try
            {
                // FileMode.Create overwrites any existing file; StreamWriter writes UTF-8 by
                // default, and any exception gives false.
                FileStream stream = new FileStream(filepath, FileMode.Create);
                StreamWriter writer = new StreamWriter(stream);
                writer.Write(context);
                writer.Flush();
                writer.Close();
                stream.Close();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public static void ProcessXcopy(string SolutionDirectory, string TargetDirectory)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = true;
            startInfo.UseShellExecute = false;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.FileName = "xcopy";
            // Both paths are quoted so spaces survive. /e copies subfolders, empty ones included;
            // /y overwrites without asking; /Q lists no names; /I treats the target as a folder;
            // /c keeps going after errors.
            startInfo.Arguments = "\"" + SolutionDirectory + "\" \"" + TargetDirectory + "\" /e /y /Q /I /c";
            try
            {
                using (Process process = Process.Start(startInfo))
                {
                    // Blocks until xcopy ends, so the copy is finished when this returns.
                    process.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                // Failure to start xcopy reaches the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Deletes every subfolder recursively and then every file, keeping the folder itself; a
        /// missing path does nothing, and the first failed delete throws and stops the rest.
        /// </summary>
        public static void clearFolder(string path)
        {
            if (Directory.Exists(path))
            {
                IEnumerable<string> directories = Directory.EnumerateDirectories(path);
                IEnumerable<string> files = Directory.EnumerateFiles(path);
                foreach (string directory in directories)
                {
                    Directory.Delete(directory, true);
                }
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }
        }

        public static void openFile(string path)
        {
            // Starts the path through Process.Start and does not wait for it.
            Process.Start(path);
        }
    }
}
