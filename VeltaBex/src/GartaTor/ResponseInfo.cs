using System.Runtime.Serialization;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// A simple object containing basic attributes of response codes.
    /// </summary>
    [DataContract]
    public class ResponseInfo
    {
        /// <summary>
        /// Creates an instance of the ResponseInfo class.
        /// </summary>
        /// <param name="code">Code of the response.</param>
        /// <param name="message">A description of the response.</param>
        /// <param name="category">Name of the category the response belongs to.</param>
        public ResponseInfo(ResponseCodes code, string message, CommandCategory category)
        {
            // Plain data for the service contract; the setters are private, so values are fixed at
            // construction, and the data-contract serializer still fills them on read.
            Code = code;
            Message = message;
            Category = category;
        }

        /// <summary>
        /// Gets the code of the response.
        /// </summary>
        [DataMember]
        public ResponseCodes Code { get; private set; }
        /// <summary>
        /// Gets the description of the response.
        /// </summary>
        [DataMember]
        public string Message { get; private set; }
        /// <summary>
        /// Gets the name of the category of the response.
        /// </summary>
        [DataMember]
        public CommandCategory Category { get; private set; }
    }
}
