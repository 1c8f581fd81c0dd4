/*
 * Unpacks zip archives with SharpZipLib into a folder, using a password when one is given. It also
 * packs every .jpg under a folder tree into one flat archive, with an optional level, password and
 * comment.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ADS.common
{
    class ZipUtil
    {
        public static void UnZipFiles(string zipedFileName, string unZipDirectory, string password)
        {
            // OpenOrCreate means a missing archive path is created as an empty file rather than
            // failing to open.
            using (ZipInputStream zipStream = new ZipInputStream(File.Open(zipedFileName, FileMode.OpenOrCreate)))
            {
                if (!string.IsNullOrEmpty(password))
                {
                    zipStream.Password = password;
                }
                if (!Directory.Exists(unZipDirectory))
                {
                    Directory.CreateDirectory(unZipDirectory);
                }
                ZipEntry entry;
                while ((entry = zipStream.GetNextEntry()) != null)
                {
                    string targetFolder = unZipDirectory;
                    string directoryName = Path.GetDirectoryName(entry.Name);
                    string fileName = Path.GetFileName(entry.Name);
                    // Each dot in the entry's folder path becomes "$": entry "img/v1.2/a.png" has
                    // folder "img\v1.2", which becomes "img\v1$2", so the file lands in
                    // unZipDirectory\img\v1$2\a.png. An entry at the root has an empty folder and
                    // lands in unZipDirectory itself.
                    directoryName = directoryName.Replace(".", "$");
                    targetFolder = targetFolder + "\\" + directoryName;
                    if (!Directory.Exists(targetFolder))
                    {
                        Directory.CreateDirectory(targetFolder);
                    }
                    // A folder entry such as "img/" has an empty file name, so only its folder is
                    // created.
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        // Closed even when a read fails, e.g. on a wrong password, so the next
                        // unpack can write the same file again.
                        using (FileStream output = File.Create(Path.Combine(targetFolder, fileName)))
                        {
                            int size = 2048;
                            byte[] buffer = new byte[2048];
                            while (true)
                            {
                                // Copies the current entry in 2048-byte chunks; Read returns 0 at
                                // the end of that entry, not at the end of the archive.
                                size = zipStream.Read(buffer, 0, buffer.Length);
                                if (size > 0)
                                {
                                    output.Write(buffer, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public static void ZipFiles(string topDirectoryName, string zipedFileName, int compresssionLevel, string password, string comment)
        {
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Open(zipedFileName, FileMode.Create)))
            {
                // Level 0 keeps the stream's default level instead of storing the files
                // uncompressed.
                if (compresssionLevel != 0)
                {
                    zipStream.SetLevel(compresssionLevel);
                }
                if (!string.IsNullOrEmpty(password))
                {
                    zipStream.Password = password;
                }
                if (!string.IsNullOrEmpty(comment))
                {
                    zipStream.SetComment(comment);
                }
                // Only .jpg files are packed, taken from every subfolder.
                string[] files = Directory.GetFiles(topDirectoryName, "*.jpg", SearchOption.AllDirectories);
                foreach (string file in files)
                {
                    // Skips files removed between listing and reading.
                    if (File.Exists(file))
                    {
                        FileInfo fileInfo = new FileInfo(file);
                        FileStream input = File.OpenRead(fileInfo.FullName);
                        byte[] buffer = new byte[input.Length];
                        input.Read(buffer, 0, buffer.Length);
                        input.Close();
                        // Entries take the bare file name, so the folder structure is flattened
                        // and same-named files from different folders become entries with the same
                        // name.
                        ZipEntry entry = new ZipEntry(fileInfo.Name);
                        zipStream.PutNextEntry(entry);
                        zipStream.Write(buffer, 0, buffer.Length);
                    }
                }
            }
        }
    }
}
