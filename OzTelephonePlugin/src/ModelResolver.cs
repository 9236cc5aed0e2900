/*
 * Matches a phone to a brand template and lists or looks up those templates, loading them lazily
 * from phoneinfo.xml in the executing assembly's directory. Every public method calls Init first.
 * If loading fails, the shared static _templates stays null, and each method then returns null or
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using VeltaBex.GUI.Telephones;

namespace OzTelephonePlugin
{
    public class ModelResolver
    {
        private static string _path =
            new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).DirectoryName;

        /// <summary>
        /// This is 0 until the first Init call, which sets it to 1 with Interlocked.Exchange. Only
        /// the first caller attempts the load, and a failed load is never retried.
        /// </summary>
        private static int _initialized;
        private static PhoneTemplates _templates;

        private static void Init()
        {
            if (Interlocked.Exchange(ref _initialized, 1) != 0)
            {
                return;
            }

            // Any failure while reading or deserializing the file is swallowed, which leaves
            // _templates null for the life of the process.
            try
            {
                string templatesPath = Path.Combine(_path, "phoneinfo.xml");
                XmlSerializer serializer = new XmlSerializer(typeof (PhoneTemplates));
                using (StringReader reader = new StringReader(File.ReadAllText(templatesPath)))
                {
                    _templates = (PhoneTemplates) serializer.Deserialize(reader);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Templates are tried in file order, and within each one a MAC match is checked before a
        /// user-agent match. Matching is a case-sensitive substring test, and the first hit wins.
        /// Example: if the MAC contains a prefix listed in the second template but the user agent
        /// matches the first, the first template's brand is returned.
        /// </summary>
        public static PhoneModelInfo Resolve(string userAgent, string macAddress)
        {
            Init();

            if (_templates == null)
            {
                return null;
            }

            foreach (PhoneTemplate template in _templates.Templates)
            {
                if (!string.IsNullOrEmpty(macAddress))
                {
                    foreach (string manufacturerMacAddressPart in template.ManufacturerMacAddressPossibilites)
                    {
                        if (macAddress.Contains(manufacturerMacAddressPart))
                        {
                            return new PhoneModelInfo(template.Brand, template.DefaultConfigPort);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(userAgent))
                {
                    foreach (string possibleUserAgent in template.ManufacturerUserAgentPossibilities)
                    {
                        if (userAgent.Contains(possibleUserAgent))
                        {
                            return new PhoneModelInfo(template.Brand, template.DefaultConfigPort);
                        }
                    }
                }
            }

            return null;
        }

        public static PhoneModelInfo GetPhoneModel(string modelName)
        {
            Init();

            if (_templates == null)
            {
                return null;
            }

            // The brand comparison is exact and case-sensitive, and if brands are duplicated the
            // first template in the file is used.
            var model = _templates.Templates.FirstOrDefault(t => t.Brand == modelName);

            if (model != null)
            {
                return new PhoneModelInfo(model.Brand, model.DefaultConfigPort);
            }

            return null;
        }

        public static List<PhoneModelInfo> GetPhoneModels()
        {
            Init();

            if (_templates != null)
            {
                return
                     _templates.Templates.Select(
                            template => new PhoneModelInfo(template.Brand, template.DefaultConfigPort))
                        .ToList();
            }

            // This returns an empty list rather than null when the templates could not be loaded.
            return new List<PhoneModelInfo>();
        }
    }
}
