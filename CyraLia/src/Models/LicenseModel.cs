namespace CyraLia.Models
{
    /// <summary>
    /// Licence activation form and the result page shown after it.
    /// </summary>
    public class LicenseModel
    {
        public string SerialNumber { get; set; }
        public string SystemId { get; set; }
        public string ActivationCode { get; set; }
        public ActivationType ActivationType { get; set; }
        public bool Posted { get; set; }
        public string Response { get; set; }
        /// <summary>Name of the text part shown on the activation page (Activation, Activated, Email, ...).</summary>
        public string TextTemplate { get; set; }
        public string Image { get; set; }
    }
}
