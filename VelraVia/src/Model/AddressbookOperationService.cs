/*
 * Imports and exports addressbook entries as semicolon-separated CSV or as XML. ImportFromFile
 * picks the format from the file's extension, and ExportToFile picks it from the enum value; each
 * then hands off to a private reader or writer. A missing file, an unknown type or an XML error
 * comes back as null rather than an exception. CSV columns are matched to AddressbookEntry's
 * public properties by name through reflection. For export, the header lists those properties
 * except ones marked XmlIgnore and one named id. Callers use the single instance held in the
 * static Instance field.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using log4net;
using VeltaBex.Config.Addressbook;
using GarmeNia.Util;

namespace VelraVia.Model
{
    internal class AddressbookOperationService
    {
        /// <summary>
        /// This is the only instance, because the private constructor stops code outside the class
        /// from creating another.
        /// </summary>
        public static AddressbookOperationService Instance = new AddressbookOperationService();

        private ILog logger;

        private AddressbookOperationService()
        {
            logger = LogManager.GetLogger("Addressbook.OperationService");
        }

        public List<AddressbookEntry> ImportFromFile(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            // A missing file gives null, not an exception, so callers have to check the result.
            if (!fileInfo.Exists)
            {
                return null;
            }
            // The extension's leading dot is dropped and the rest parsed ignoring case, so ".csv" and
            // ".CSV" both parse as Csv; an extension that names no enum member returns null,
            // and a file with no extension fails at Substring.
            AddressbookFileType fileType;
            if (!Enum.TryParse(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(fileInfo.Extension.Substring(1)), true, out fileType))
            {
                return null;
            }
            switch (fileType)
            {
                case AddressbookFileType.Csv:
                    return InternalImportFromCsv(filePath);
                case AddressbookFileType.Xml:
                    return InternalImportFromXml(filePath);
                default:
                    break;
            }
            // Reached for enum values that have no case above.
            return null;
        }

        public string ExportToFile(List<AddressbookEntry> entries, AddressbookFileType fileType)
        {
            // Null or empty input writes no file and returns null.
            if (entries == null || entries.Count == 0)
            {
                return null;
            }
            string tempPath = Path.GetTempPath();
            // The name joins the generated id, the word Addressbook and the enum name as the
            // extension; for example, id X with Csv gives X_Addressbook.Csv in the temp folder.
            string fileName = string.Format("{0}_{1}.{2}", UniqueIdGenerator.GenerateId(), "Addressbook", fileType.ToString());
            string filePath = Path.Combine(tempPath, fileName);
            switch (fileType)
            {
                case AddressbookFileType.Csv:
                    return InternalExportToCsv(entries, filePath);
                case AddressbookFileType.Xml:
                    return InternalExportToXml(entries, filePath);
                default:
                    break;
            }

            return null;
        }

        private List<AddressbookEntry> InternalImportFromXml(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<AddressbookEntry>));
            try
            {
                using (StreamReader reader = new StreamReader(filePath))
                {
                    // The as cast turns a root of any other type into null instead of throwing,
                    // and any deserialization error is logged and also returns null.
                    List<AddressbookEntry> entries = serializer.Deserialize(reader) as List<AddressbookEntry>;

                    return entries;
                }
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Error occured while deserializing file {0}: {1}", filePath, ex.Message);
            }
            return null;
        }

        private List<AddressbookEntry> InternalImportFromCsv(string filePath)
        {
            List<AddressbookEntry> entries = new List<AddressbookEntry>();
            Type type = typeof(AddressbookEntry);

            // Unlike the XML path, errors opening or reading the file are not caught here and
            // reach the caller.
            using (StreamReader reader = new StreamReader(filePath))
            {
                string line = reader.ReadLine();
                if (line == null)
                {
                    return null;
                }
                // The first line gives property names in column order, with empty names dropped,
                // and a missing or blank header returns null.
                string[] keys = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (keys.Length == 0)
                {
                    return null;
                }

                while ((line = reader.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        // Empty fields are kept here so that each value's index lines up with its
                        // header key.
                        string[] values = line.Split(new char[] { ';' });
                        if (values.Length == 0)
                        {
                            continue;
                        }
                        try
                        {
                            AddressbookEntry entry = new AddressbookEntry();
                            for (int i = 0; i < values.Length; i++)
                            {
                                string value = values[i];
                                if (!string.IsNullOrEmpty(value))
                                {
                                    // A row with more fields than header names throws here, and
                                    // the catch below then drops the whole row.
                                    string key = keys[i];
                                    PropertyInfo info = type.GetProperty(key);
                                    if (info != null)
                                    {
                                        // Convert.ChangeType parses the text into the property's
                                        // type, so "42" becomes 42 for an int property; text that
                                        // fails to parse throws, and the row is skipped.
                                        info.SetValue(entry, Convert.ChangeType(value, info.PropertyType), null);
                                    }
                                }
                            }
                            // A row is added only after every field is set, and any exception
                            // drops just that row without logging.
                            entries.Add(entry);
                        }
                        catch { }
                    }
                }
            }

            // A header with no data rows gives an empty list, not null.
            return entries;
        }

        private string InternalExportToXml(List<AddressbookEntry> entries, string filePath)
        {
            try
            {
                // Passing false overwrites any file already at this path.
                using (StreamWriter writer = new StreamWriter(filePath, false))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(List<AddressbookEntry>));
                    serializer.Serialize(writer, entries);
                }
                return filePath;
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Error occured while serializing file {0}: {1}", filePath, ex.Message);
            }
            return null;
        }

        private string InternalExportToCsv(IEnumerable<AddressbookEntry> entries, string filePath)
        {
            try
            {
                using (StreamWriter writer = new StreamWriter(filePath, false))
                {
                    List<string> headerValues = new List<string>();
                    Type type = typeof(AddressbookEntry);
                    // GetHeaderLine also fills headerValues, which fixes the column order used for
                    // every row below.
                    string headerLine = GetHeaderLine(type, headerValues);
                    writer.WriteLine(headerLine);

                    foreach (AddressbookEntry entry in entries)
                    {
                        // An entry that fails is skipped so the remaining entries still get
                        // written.
                        try
                        {
                            List<string> values = new List<string>();
                            foreach (string header in headerValues)
                            {
                                PropertyInfo info = type.GetProperty(header);
                                if (info == null)
                                {
                                    continue;
                                }
                                string value = info.GetValue<string>(entry);
                                // A null value is written as an empty field so the row keeps as
                                // many fields as the header.
                                values.Add(value ?? string.Empty);
                            }

                            string line = string.Join(";", values);
                            writer.WriteLine(line);
                        }
                        catch { }
                    }
                }
                // The written path is returned so the caller can find the temp file.
                return filePath;
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Error occured while exporting addressbook entries to file {0}: {1}", filePath, ex.Message);
            }
            return null;
        }

        private string GetHeaderLine(Type type, List<string> headerValues)
        {
            // Both the header and the rows use this single property list, so their columns stay in
            // the same order.
            PropertyInfo[] infos = type.GetProperties();
            foreach (PropertyInfo info in infos)
            {
                XmlIgnoreAttribute ignoreAttribute = info.GetCustomAttribute<XmlIgnoreAttribute>();
                if (ignoreAttribute == null)
                {
                    // A property named exactly id, matched case-sensitively, is left out of the
                    // header and so out of every row.
                    if (info.Name != "id")
                    {
                        headerValues.Add(info.Name);
                    }
                }
            }
            // For example, properties Name and Mail give the header Name;Mail.
            return string.Join(";", headerValues);
        }
    }
}
