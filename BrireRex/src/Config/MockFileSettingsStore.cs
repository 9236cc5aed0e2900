/*
 * Stores settings objects as XML files in one directory, one file per settings name, at location +
 * directory separator + name + ".xml". Reads and writes use XmlSerializer for the requested type
 * and share one lock, so within one instance a read never overlaps a write. Each failure is logged
 * and rethrown as SettingsStoreException, whose flag is true only when the file was not found.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using log4net;
using System.IO;

using GarmeNia;
using GarmeNia.Settings;

namespace BrireRex.Config
{
    class MockFileSettingsStore : ISettingsStore
    {
        private string location;
        private ILog logger;
        /// <summary>
        /// Taken by WriteSettings and ReadSettings only; Exists and CopySettings run without it.
        /// </summary>
        private System.Object sync;

        public MockFileSettingsStore(string location)
        {
            sync = new Object();
            this.location = location;
            // Creates the directory and any missing parents, and does nothing if it already
            // exists.
            Directory.CreateDirectory(location);
            logger =log4net.LogManager.GetLogger("MockSmsFileSettingsStore.Config");


        }

        public void WriteSettings<T>(T obj, string settingsName) where T : class
        {
            lock (sync)
            {
                try
                {
                    // For location "cfg" and name "main" this gives "cfg\main.xml" on Windows or
                    // "cfg/main.xml" on Unix.
                    string filename = string.Format("{0}{1}{2}.xml", location, Path.DirectorySeparatorChar, settingsName);
                    logger.Debug("Settings writing to " + filename);
                    // StreamWriter creates the file or truncates an existing one, so each write
                    // replaces the earlier contents.
                    using (StreamWriter sw = new StreamWriter(filename))
                    {
                        System.Xml.Serialization.XmlSerializer serializer =new XmlSerializer(typeof(T));
                        serializer.Serialize(sw, obj);
                    }

                    logger.Debug("Settings writed to " + filename);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    // Every failure here, including a missing directory, is reported with the
                    // not-found flag false.
                    throw new SettingsStoreException(ex.Message, false);

                }
            }
        }

        public bool Exists(string settingsName)
        {
            string filename = string.Format("{0}{1}{2}.xml", location, Path.DirectorySeparatorChar, settingsName);
            return File.Exists(filename);
        }

        public T ReadSettings<T>(string settingsName) where T : class,new()
        {
            T t;
            lock (sync)
            {
                try
                {
                    string filename = string.Format("{0}{1}{2}.xml", location, Path.DirectorySeparatorChar, settingsName);
                    logger.Debug("Settings reading from " + filename);
                    using (StreamReader sr = new StreamReader(filename))
                    {

                        logger.Debug("Settings readed from " + filename);
                        XmlSerializer serializer = new XmlSerializer(typeof(T));
                        t = (T)serializer.Deserialize(sr);
                    }

                }
                catch (FileNotFoundException ex)
                {
                    logger.Error(ex.Message);
                    // Flag true marks only the missing-file case; a malformed or unreadable file
                    // reaches the general catch and gets false.
                    throw new SettingsStoreException(ex.Message,true);
                }
                catch (Exception ex)
                {
                    logger.Error(ex.Message);
                    throw new SettingsStoreException(ex.Message, false);
                }
            }
            return t;
        }

        public void CopySettings(string copyFromSettingsName, string copyToSettingsName)
        {
            try
            {
                string filename = string.Format("{0}{1}{2}.xml", location, Path.DirectorySeparatorChar, copyFromSettingsName);
                string destfilename = string.Format("{0}{1}{2}.xml", location, Path.DirectorySeparatorChar, copyToSettingsName);
                // File.Copy does not overwrite, so an existing destination raises IOException and
                // ends with flag false, while a missing source takes the true path.
                File.Copy(filename, destfilename);
            }
            catch (FileNotFoundException ex)
            {
                logger.Error(ex.Message);
                throw new SettingsStoreException(ex.Message,true);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                throw new SettingsStoreException(ex.Message, false);
            }
        }
    }
}
