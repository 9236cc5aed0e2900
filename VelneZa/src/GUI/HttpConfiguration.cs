/*
 * WCF data contract for HTTP server settings: an override flag, HTTP port, HTTPS switch and HTTPS
 * port, with both ports validated to the range 1–65535.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace VelneZa.GUI {
    [DataContract]
    public class HttpConfiguration {
        [DataMember]
        public bool OverrideHTTP { get; set; }

        [DataMember]
        [Range(1, 65535)]
        public int HttpServerPort { get; set; }

        [DataMember]
        public bool HttpsEnabled { get; set; }

        [DataMember]
        [Range(1, 65535)]
        public int HttpsServerPort { get; set; }
    }
}
