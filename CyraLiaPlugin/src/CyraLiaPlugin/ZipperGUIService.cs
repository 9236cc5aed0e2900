/*
 * Builds uncompressed ZIP archives in the system temp directory and returns the archive's full
 * path, or null on failure. ZipDirectory checks that the directory exists and collects its
 * top-level files. It passes their full paths to ZipContainFiles, which does all the archive
 * writing.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using GarmeNia.WCF;
using EltaTor;

namespace CyraLiaPlugin
{
    [WCFService(typeof(ZipperGUIService), typeof(IZipperGUIService))]
    public class ZipperGUIService : IZipperGUIService
    {
        public string ZipContainFiles(string fileName, params string[] filePaths)
        {
            string tempPath = Path.GetFullPath(Path.GetTempPath());
            // The trailing separator makes the prefix check below match whole directory names
            // only, so a sibling folder whose name merely starts with the temp folder's name does
            // not pass.
            if (!tempPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                tempPath += Path.DirectorySeparatorChar;
            }

            string output = Path.GetFullPath(Path.Combine(tempPath, fileName));

            // Rejects names that resolve outside the temp directory, such as ones containing .. or
            // a rooted path. It also rejects an empty name, which resolves to the temp directory
            // itself. Both cases return null.
            if (!output.StartsWith(tempPath, StringComparison.OrdinalIgnoreCase) || output.Length == tempPath.Length)
            {
                return null;
            }

            try
            {
                using (FileStream fileStream = File.Create(output))
                {
                    using (ZipOutputStream zipOutputStream = new ZipOutputStream(fileStream))
                    {
                        // Level 0 stores entries without compression.
                        zipOutputStream.SetLevel(0);
                        foreach (var filePath in filePaths) 
                        {
                            FileInfo fileInfo = new FileInfo(filePath);
                            // Paths that do not name an existing file are skipped, so the archive
                            // can have fewer entries than paths given. Each entry carries only the
                            // file name, without its directory.
                            if (fileInfo.Exists)
                            {
                                byte[] buffer = new byte[4096];

                                ZipEntry entry = new ZipEntry(fileInfo.Name);

                                entry.DateTime = DateTime.Now;
                                zipOutputStream.PutNextEntry(entry);
                                using (FileStream stream = File.OpenRead(fileInfo.FullName))
                                {
                                    int sourceBytes;

                                    // Copies the file in 4096-byte chunks until Read returns 0;
                                    // that last pass writes zero bytes.
                                    do
                                    {
                                        sourceBytes = stream.Read(buffer, 0, buffer.Length);

                                        zipOutputStream.Write(buffer, 0, sourceBytes);

                                    } while (sourceBytes > 0);
                                }
                            }
                        }

                    }
                }
            }
            catch
            {
                // Any failure while creating or writing the archive returns null, the same as a
                // rejected name.
                return null;
            }

            return output;
        }
    
        public string ZipDirectory(string fileName, string directoryPath)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(directoryPath);

            if (!directoryInfo.Exists)
            {
                return null;
            }

            // GetFiles lists only the top level, so files in subdirectories are not included.
            var files = directoryInfo.GetFiles();

            return ZipContainFiles(fileName, files.Select(f => f.FullName).ToArray());
        }
    }
}
