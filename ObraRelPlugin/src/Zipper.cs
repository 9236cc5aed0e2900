/*
 * Writes user details to a text file in a fixed user_details folder under the install directory,
 * compresses that folder into a password-protected zip beside it, deletes the folder and returns
 * the zip path. CompressFolder walks the folder recursively and adds each file as an AES-encrypted
 * entry named relative to the folder. Every call uses the same folder and zip paths, so each
 * package replaces the previous one.
 */
namespace ObraRelPlugin
{
    using ICSharpCode.SharpZipLib.Core;
    using ICSharpCode.SharpZipLib.Zip;
    using GarmeNia;
    using GarmeNia.ServiceLocator;
    using CalroLor;
    using System;
    using System.ComponentModel.Composition;
    using System.IO;

    /// <summary>
    /// The zipper class to zip the user details folder.
    /// </summary>
    [Export(typeof(IZipper))]
    public class Zipper : IZipper
    {
        /// <summary>
        /// Generate the user details packages
        /// </summary>
        public string GeneratePackage(UserDetailsSettings userdetails, string emailAddress)
        {
            ILocationHelper locationHelper = ServiceLocator.GetService<ILocationHelper>();
            string folderName = Path.Combine(locationHelper.GetInstallDirecoryLocation(), "user_details");
            string zipFileName = folderName + ".zip";

            // Any leftover folder is deleted first, so the package holds only the info.txt written
            // now.
            if (Directory.Exists(folderName))
            {
                Directory.Delete(folderName, true);
            }

            Directory.CreateDirectory(folderName);

            using (StreamWriter sw = new StreamWriter(Path.Combine(folderName, "info.txt")))
            {
                // Each line is a field tag wrapped in '#' and followed by its value, for example
                // "#Country#France".
                sw.WriteLine("#Company#" + userdetails.Company);
                sw.WriteLine("#CompanyEmail#" + userdetails.CompanyEmail);
                sw.WriteLine("#PhoneNum#" + userdetails.PhoneNum);
                sw.WriteLine("#Country#" + userdetails.Country);
                sw.WriteLine("#AdminEmail#" + emailAddress);
                sw.WriteLine("#FirstName#" + userdetails.FirstName);
                sw.WriteLine("#LastName#" + userdetails.LastName);
            }
            using (FileStream fsOut = File.Create(zipFileName))
            using (ZipOutputStream zipStream = new ZipOutputStream(fsOut))
            {
                // Level 3 sits low on the 0–9 scale, favouring speed over size. Setting Password
                // lets the entries be encrypted.
                zipStream.SetLevel(3);
                zipStream.Password = "ZIP_PASSWORD_PLACEHOLDER";

                int folderOffset = folderName.Length + (zipFileName.EndsWith("\\") ? 0 : 1);

                this.CompressFolder(folderName, zipStream, folderOffset);

                // Closing the zip stream finishes the archive and also closes the file stream it
                // owns, which happens before the folder is deleted.
                zipStream.IsStreamOwner = true;
                zipStream.Close();

                if (Directory.Exists(folderName))
                {
                    Directory.Delete(folderName, true);
                }

                return zipFileName;
            }
        }

        private void CompressFolder(string path, ZipOutputStream zipStream, int folderOffset)
        {
            // The files of this folder are added before recursing into subfolders. The shared
            // offset keeps subfolder entries as relative paths such as sub/file.txt.
            string[] files = System.IO.Directory.GetFiles(path);

            foreach (string filename in files)
            {
                FileInfo fi = new System.IO.FileInfo(filename);
                string entryName = filename.Substring(folderOffset);
                // CleanName puts the relative path into zip form, with forward slashes.
                entryName = ZipEntry.CleanName(entryName);
                ZipEntry newEntry = new ZipEntry(entryName);
                newEntry.DateTime = fi.LastWriteTime;
                // Giving an AES key size makes the entry encrypted with the stream's password.
                // Size is set from the file length before PutNextEntry writes the entry header.
                newEntry.AESKeySize = 256;
                newEntry.Size = fi.Length;

                zipStream.PutNextEntry(newEntry);

                // The file is copied in 4096-byte chunks, and CloseEntry finishes the entry before
                // the next one starts.
                byte[] buffer = new byte[4096];
                using (FileStream streamReader = System.IO.File.OpenRead(filename))
                {
                    StreamUtils.Copy(streamReader, zipStream, buffer);
                }
                zipStream.CloseEntry();
            }
            string[] folders = System.IO.Directory.GetDirectories(path);
            foreach (string folder in folders)
            {
                this.CompressFolder(folder, zipStream, folderOffset);
            }
        }
    }
}
