/*
 * Turns HTTP response bodies into either an HttpAddressbookResult page or a single
 * AddressbookEntry, choosing XML or JSON by the file type the provider derived from Content-Type.
 * The private constructor means the static Instance is the only object in use. XML is read through
 * an XmlReader with DTD processing prohibited and no resolver, so a body containing a DOCTYPE
 * fails with an exception instead of being processed. Parse exceptions are not caught here; they
 * reach the provider's catch blocks.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using VelraVia.Model;
using VeltaBex.Config.Addressbook;

namespace VelraVia.Providers.HTTP
{
    class HttpAddressbookSerializer
    {
        public static HttpAddressbookSerializer Instance = new HttpAddressbookSerializer();

        /// <summary>
        /// Shared by both XML paths; DtdProcessing.Prohibit makes the reader throw XmlException
        /// when it meets a DTD.
        /// </summary>
        private static readonly XmlReaderSettings SafeReaderSettings = new XmlReaderSettings
        {
            DtdProcessing = DtdProcessing.Prohibit,
            XmlResolver = null
        };

        private HttpAddressbookSerializer()
        {
        }
        
        public HttpAddressbookResult GetPageResult(string data, AddressbookFileType fileType)
        {
            switch (fileType)
            {
                case AddressbookFileType.Xml:
                    return GetPageResultFromXml(data);
                case AddressbookFileType.Json:
                    return GetPageResultFromJson(data);
                default:
                    // An unrecognised file type yields an empty page, not null.
                    return new HttpAddressbookResult();
            }
        }

        public AddressbookEntry GetEntryResult(string data, AddressbookFileType fileType)
        {
            switch (fileType)
            {
                case AddressbookFileType.Xml:
                    return GetEntryResultFromXml(data);
                case AddressbookFileType.Json:
                    return GetEntryResultFromJson(data);
                default:
                    // An unrecognised file type yields null, which the provider then hits when it
                    // stamps the entry.
                    return null;
            }
        }

        private AddressbookEntry GetEntryResultFromXml(string data)
        {
            // The document's root element must match what XmlSerializer expects for
            // AddressbookEntry; malformed or mismatched XML throws InvalidOperationException.
            var serializer = new XmlSerializer(typeof(AddressbookEntry));
            
            using (var reader = new StringReader(data))
            using (var xmlReader = XmlReader.Create(reader, SafeReaderSettings))
            {
                var result = serializer.Deserialize(xmlReader) as AddressbookEntry;
                return result;
            }
        }

        private AddressbookEntry GetEntryResultFromJson(string data)
        {
            // A body of just "null" deserializes to null instead of throwing.
            return JsonConvert.DeserializeObject<AddressbookEntry>(data);
        }

        private HttpAddressbookResult GetPageResultFromXml(string data)
        {
            var serializer = new XmlSerializer(typeof(HttpAddressbookResult));

            using (var reader = new StringReader(data))
            using (var xmlReader = XmlReader.Create(reader, SafeReaderSettings))
            {
                // The "as" cast gives null rather than an exception if the result is not an
                // HttpAddressbookResult; the provider treats null as an empty page.
                var result = serializer.Deserialize(xmlReader) as HttpAddressbookResult;
                return result;
            }
        }

        private HttpAddressbookResult GetPageResultFromJson(string data)
        {
            return JsonConvert.DeserializeObject<HttpAddressbookResult>(data);
        }
    }
}
