/*
 * Writes collections of Job objects to text, CSV or XML files and reads them back. On write the
 * format comes from an enum; on read it comes from the file extension. Text and CSV output are
 * built by reflecting over the public properties of Job named in the given columns. XML uses
 * XmlSerializer over a List<Job>, so whole objects round-trip. The CSV reader accepts either a
 * bare list of phone numbers or a header row whose phonenumber column seeds each Job, with each
 * non-empty cell attached as an extra parameter. One shared instance is exposed, and it keeps no
 * state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using TalreRo.GUI;

namespace TalreRo.Job {
    internal sealed class JobSerializer {
        /// <summary>
        /// The only instance, since the constructor is private; the class has no instance fields,
        /// so calls through it do not affect each other.
        /// </summary>
        public static JobSerializer Instance = new JobSerializer();

        #region C'tor

        private JobSerializer() {}

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the path written, and any existing file at that path is overwritten. With no
        /// path given, a file in the temp folder is named from a generated id, the current hour
        /// stamp and the lowercased format name as extension, so Csv gives a name ending in
        /// _jobs.csv.
        /// </summary>
        public string Serialize(SerializationFormat format, IEnumerable<Job> jobs, IEnumerable<string> columns, string filePath = null) {
            if (filePath == null) {
                filePath = Path.Combine(Path.GetTempPath(), string.Format("{0}_{1}_jobs.{2}", GarmeNia.Util.UniqueIdGenerator.GenerateId(), DateTime.Now.ToString("yyyy-MM-dd_HH"), format.ToString().ToLower()));
            }
            switch (format) {
                case SerializationFormat.Txt:
                    return SerializeToTxt(jobs, columns, filePath);
                case SerializationFormat.Csv:
                    return SerializeToCsv(jobs, columns, filePath);
                case SerializationFormat.Xml:
                    return SerializeToXml(jobs, columns, filePath);
                default:
                    throw new NotSupportedException("The given file extension is not supported.");
            }
        }

        /// <summary>
        /// Picks a reader by whether the lowercased extension contains txt, csv or xml, checked in
        /// that order; "data.CSV" gives ".CSV", which matches csv. A missing file throws
        /// FileNotFoundException before any reading.
        /// </summary>
        public List<Job> Deserialize(string filePath) {
            if (!File.Exists(filePath))
                throw new FileNotFoundException("An error occured during the upload process.");

            var extension = Path.GetExtension(filePath);

            if (extension.ToLower().IndexOf(SerializationFormat.Txt.ToString().ToLower()) != -1)
                return DeserializeFromTxt(filePath);

            if (extension.ToLower().IndexOf(SerializationFormat.Csv.ToString().ToLower()) != -1)
                return DeserializeFromCsv(filePath);

            if (extension.ToLower().IndexOf(SerializationFormat.Xml.ToString().ToLower()) != -1)
                return DeserializeFromXml(filePath);

            throw new NotSupportedException("The extension of the given file is not supported");
        }
        #endregion

        #region Deserialization
        /// <summary>
        /// Each non-empty line becomes one Job with semicolons and commas removed and the rest
        /// trimmed, so "0123, " gives "0123"; a whitespace-only line still yields a Job with an
        /// empty string.
        /// </summary>
        private List<Job> DeserializeFromTxt(string filePath) {
            var jobs = new List<Job>();
            string line;
            using (var srd = new StreamReader(filePath)) {
                while ((line = srd.ReadLine()) != null) {
                    if (!string.IsNullOrEmpty(line))
                        jobs.Add(new Job(line.Replace(";", "").Replace(",", "").Trim()));
                }
            }
            return jobs;
        }

        /// <summary>
        /// Both comma and semicolon count as separators; an empty file returns null rather than an
        /// empty list.
        /// </summary>
        private List<Job> DeserializeFromCsv(string filePath) {
            var jobs = new List<Job>();
            using (var srd = new StreamReader(filePath)) {
                var headerLine = srd.ReadLine();
                if (headerLine == null)
                    return null;

                var headerColumns = headerLine.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
                // A first line with only one non-empty field is taken as having no header, so that
                // line is itself the first entry; unlike the text reader, values here are not
                // trimmed.
                if (headerColumns.Length == 1) {
                    // single column file (phone numbers only)
                    jobs.Add(new Job(headerColumns[0].Replace(";", "").Replace(",", "")));
                    string line;
                    while ((line = srd.ReadLine()) != null) {
                        if (!string.IsNullOrEmpty(line))
                            jobs.Add(new Job(line.Replace(";", "").Replace(",", "")));
                    }
                    return jobs;
                }

                string contentline;
                while ((contentline = srd.ReadLine()) != null) {
                    if (string.IsNullOrEmpty(contentline))
                        continue;

                    var contentColumns = contentline.Split(new[] { ',', ';' });
                    Job tempJob = null;
                    var parameterDictionary = new Dictionary<string, string>();
                    for (var i = 0; i < contentColumns.Length; i++) {
                        if (string.IsNullOrEmpty(contentColumns[i]))
                            continue;
                        // The header named phonenumber, in any letter case, supplies the Job's
                        // number; with header "PhoneNumber;Name" and row "555;Ann" the result is
                        // Job("555") with parameters PhoneNumber=555 and Name=Ann, because the
                        // number column is added as a parameter too.
                        if (headerColumns[i].ToLower() == "phonenumber")
                            tempJob = new Job(contentColumns[i]);
                        // A header name repeated in one row makes Dictionary.Add throw
                        // ArgumentException at its second non-empty cell.
                        parameterDictionary.Add(headerColumns[i], contentColumns[i]);
                    }
                    // Rows whose phone number cell is empty or absent create no Job and are
                    // dropped.
                    if (tempJob != null) {
                        foreach (var item in parameterDictionary)
                            tempJob.AdditionalParameters.Add(new AParam(item.Key, item.Value));
                        jobs.Add(tempJob);
                    }
                }
            }
            return jobs;
        }

        private List<Job> DeserializeFromXml(string filePath) {
            using (var srd = new StreamReader(filePath)) {
                // DTD processing is prohibited and no resolver is set, so a document containing a
                // DOCTYPE makes the read throw.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (var reader = XmlReader.Create(srd, settings)) {
                    var serializer = new XmlSerializer(typeof(List<Job>));
                    return serializer.Deserialize(reader) as List<Job>;
                }
            }
        }
        #endregion

        #region Serialization

        /// <summary>
        /// The sequence is materialized with ToList so the root is a List&lt;Job&gt;, the same type
        /// DeserializeFromXml reads.
        /// </summary>
        private string SerializeToXml(IEnumerable<Job> jobs, IEnumerable<string> columns, string filePath) {
            using (var srd = new StreamWriter(filePath, false)) {
                var serializer = new XmlSerializer(typeof(List<Job>));
                serializer.Serialize(srd, jobs.ToList());
            }

            return filePath;
        }

        /// <summary>
        /// The first line is the columns joined by semicolons; each job then gets one
        /// semicolon-joined row of property values read by reflection, with null written as an
        /// empty cell. GetProperty matches names case-sensitively against public properties, and a
        /// column that matches none adds no cell.
        /// </summary>
        private string SerializeToCsv(IEnumerable<Job> jobs, IEnumerable<string> columns, string filePath) {
            using (var srd = new StreamWriter(filePath, false)) {

                srd.WriteLine(string.Join(";", columns));
                var jobType = typeof(Job);

                foreach (var job in jobs) {
                    var contentList = new List<string>();
                    foreach (var column in columns) {
                        var jobProperty = jobType.GetProperty(column);
                        if (jobProperty != null) {
                            var val = jobProperty.GetValue(job, null);
                            contentList.Add(val != null ? val.ToString() : string.Empty);
                        }
                    }
                    srd.WriteLine(string.Join(";", contentList));
                }
                return filePath;
            }
        }

        /// <summary>
        /// Same reflection as the CSV writer, but with no header and cells joined by comma and
        /// space, so values 555 and Idle give "555, Idle".
        /// </summary>
        private string SerializeToTxt(IEnumerable<Job> jobs, IEnumerable<string> columns, string filePath) {
            using (var srd = new StreamWriter(filePath, false)) {

                var jobType = typeof(Job);

                foreach (var job in jobs) {
                    var contentList = new List<string>();
                    foreach (var column in columns) {
                        var jobProperty = jobType.GetProperty(column);
                        if (jobProperty != null) {
                            var val = jobProperty.GetValue(job, null);
                            contentList.Add(val != null ? val.ToString() : string.Empty);
                        }
                    }
                    srd.WriteLine(string.Join(", ", contentList));
                }
                return filePath;
            }
        }
        #endregion
    }
}
