using System;
using System.Runtime.Serialization;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// This object is containing command or notification parameter informations in a Plugin / GartaTor compatible object.
    /// </summary>
    [DataContract]
    public class HttpParamDescription
    {
        /// <summary>
        /// Gets the name of the parameter
        /// </summary>
        [DataMember]
        public String Name { get; set; }
        /// <summary>
        /// Gets the description of the parameter
        /// </summary>
        [DataMember]
        public String Description { get; set; }
        /// <summary>
        /// Gets true if value of this parameter has to be set in GartaTor command or notification.
        /// </summary>
        [DataMember]
        public Boolean Mandatory { get; set; }
        /// <summary>
        /// Gets an example value for the parameter.
        /// </summary>
        [DataMember]
        public String ExampleValue { get; set; }
        /// <summary>
        /// Gets true if this parameter will be used as xml value parameter when serializing the command or notification class to GartaTor.
        /// </summary>
        [DataMember]
        public Boolean XmlValueParam { get; set; }
    }
}
