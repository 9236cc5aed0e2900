/*
 * Serializable data contract that carries named string parameters in a dictionary created empty,
 * so callers can add entries directly.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace VeltaBex.GUI.GartaTor
{
    [DataContract]
    public class ParameterDescriptionModel
    {
        [DataMember]
        public Dictionary<string, string> Parameters { get; private set; }

        public ParameterDescriptionModel()
        {
            Parameters = new Dictionary<string, string>();
        }
    }
}
