using VeltaBex.Telephones;
using GarmeNia;
using OzTelephonePlugin.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using log4net;

namespace OzTelephonePlugin.Manufacturers
{
    /// <summary>
    /// A singleton that loads the embedded semicolon-separated manufacturer list once, keyed by the
    /// first 8 characters of a hardware address.
    /// </summary>
    internal class MacManufacturerParser

    {
        private object _lockObj;
        private int _initialized;
        private Dictionary<string, MacManufacturer> _manufacturers;
        private ILog _logger;

        /// <summary>
        /// Private constructor for the <see cref="MacManufacturerParser"/> class. Loads the MAC-manufacturer dataset from the embedded resource.
        /// </summary>
        private MacManufacturerParser()
        {
            _lockObj = new object();
            _manufacturers = new Dictionary<string, MacManufacturer>(); 
            _logger = LogManager.GetLogger("RenlaLio.MacManufacturerParser");
            Init();
        }

        private void Init()
        {
            // Only the first call continues past this check. The constructor is the only caller.
            if (Interlocked.Exchange(ref _initialized, 1) != 0)
                return;

            lock (_lockObj)
            {
                try
                {
                    var dllResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("OzTelephonePlugin.Manufacturers.manufacturers.csv");
                    if (dllResourceStream == null)
                        return;
                    using (var reader = new StreamReader(dllResourceStream))
                    {
                        var header = reader.ReadLine();
                        if (string.IsNullOrEmpty(header))
                            return;

                        // Header names select MacManufacturer properties by name. Columns with no
                        // matching property are ignored.
                        string[] headerElements = header.Split(';');

                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            try
                            {
                                var manufacturer = new MacManufacturer();
                                string[] lineElements = line.Split(';');
                                if (lineElements.Length == 0)
                                    continue;

                                //Iterate through the props.
                                for (int i = 0; i < lineElements.Length; i++)
                                {
                                    // A row with more fields than the header throws here, and the
                                    // empty catch below skips that row.
                                    var prop = manufacturer.GetType().GetProperty(headerElements[i]);
                                    if (prop != null)
                                        prop.SetValue(manufacturer, lineElements[i], null);
                                }

                                // A repeated prefix makes Add throw, so the first row for a prefix
                                // wins and later ones are skipped.
                                if (!string.IsNullOrEmpty(manufacturer.ManufacturerMac))
                                    _manufacturers.Add(manufacturer.ManufacturerMac, manufacturer);
                            }
                            catch 
                            {
                              
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On a failure, the entries loaded before the error are kept.
                    ILogEx.LogWithCode(_logger, LogCodes.ErrorParsingMacManufacturer, ex.Message);
                }
            }
        }

        /// <summary>
        /// Tries to acquire the Manufacturer from the supplied MAC address. 
        /// </summary>
        /// <param name="macAddress">MAC address of which manufacturer is to be identified</param>
        /// <returns>The specified manufacturer if found, null if no match was made.</returns>
        public MacManufacturer GetManufacturerFromMacAddress(string macAddress)
        {
            try
            {
                if (string.IsNullOrEmpty(macAddress))
                    return null;

                // The lookup is exact and case-sensitive, so the stored prefixes need to be
                // lower-case with the same separators. For example, "00-1A-2B-3C-4D-5E" gives
                // "00-1a-2b".
                macAddress = macAddress.ToLower();
                string manufacturerMacPart = macAddress.Substring(0, 8);

                return GetManufacturerFromManufacturerMacAddressPart(manufacturerMacPart);

            }
            catch (Exception ex)
            {
                // Addresses shorter than 8 characters, such as "Unresolved", end up here and
                // return null.
                ILogEx.LogWithCode(_logger, LogCodes.ErrorSearchManufacturer, macAddress, ex.Message);
            }
            return null;
        }



        /// <summary>
        /// Metohd can be used to search the Manufacturer database for the associated part of the MAC address
        /// </summary>
        /// <param name="manufacturerMacPart">The manufacturer part of the MAC address</param>
        /// <returns>The MAC-Manufacturer if found, null otherwise</returns>
        public MacManufacturer GetManufacturerFromManufacturerMacAddressPart(string manufacturerMacPart)
        {
            if (string.IsNullOrEmpty(manufacturerMacPart)) return null;
            if (!_manufacturers.ContainsKey(manufacturerMacPart)) return null;
            return _manufacturers[manufacturerMacPart];
        }

        /// <summary>
        /// Static Singleton instance of MacManufacturerParser.
        /// </summary>
        public static MacManufacturerParser Instance = new MacManufacturerParser();


    }
}
