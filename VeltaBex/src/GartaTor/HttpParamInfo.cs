namespace VeltaBex.GartaTor
{
    /// <summary>
    /// This class is used to transfer informations about GartaTor command or notification parameters.
    /// </summary>
    public class HttpParamInfo
    {
        /// <summary>
        /// Gets or sets the name of the property which represents this parameter in an GartaTor command or notification class.
        /// </summary>
        public string PropertyName { get; set; }
        /// <summary>
        /// Gets or sets the current value of the property in an GartaTor command or notification class.
        /// </summary>
        public object PropertyValue { get; set; }
        /// <summary>
        /// Gets or sets the name of the parameter of an GartaTor command or notification class.
        /// </summary>
        public string HttpParamName { get; set; }
        /// <summary>
        /// Gets or sets the value true if value of this parameter has to be correctly set in an GartaTor command or notification class.
        /// </summary>
        public bool Mandatory { get; set; }
        /// <summary>
        /// Gets or sets the true if this parameter have to be used as XML parameter when serializing an GartaTor command or notification class to GartaTor.
        /// </summary>
        public bool XmlValueParam { get; set; }
    }
}
