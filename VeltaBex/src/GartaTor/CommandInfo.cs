using System.Collections.Generic;
using System.Runtime.Serialization;
using VeltaBex.GartaTor.Factories;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// Describes one GartaTor command for the API documentation: name, description, category,
    /// parameters and the responses it can give.
    /// </summary>
    [DataContract]
    public class CommandInfo
    {
        public CommandInfo(IGenericCommandFactory factory, List<HttpParamDescription> commandParams, List<ResponseInfo> responses)
        {
            Name = factory.Name;
            Description = factory.Description;
            Category = factory.Category;
            RequestSupported = factory.RequestSupported;
            ResponseSupported = factory.ResponseSupported;
            CommandParams = commandParams;
            Responses = responses;
        }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public string Description { get; private set; }

        [DataMember]
        public CommandCategory Category { get; private set; }

        [DataMember]
        public bool RequestSupported { get; private set; }

        [DataMember]
        public bool ResponseSupported { get; private set; }

        [DataMember]
        public List<HttpParamDescription> CommandParams { get; private set; }

        [DataMember]
        public List<ResponseInfo> Responses { get; private set; }
    }
}
