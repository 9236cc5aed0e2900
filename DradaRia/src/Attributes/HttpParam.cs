using System;

namespace DradaRia.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class HttpParam : Attribute
    {
        /// <summary>
        /// Parameterless form leaves Description and ExampleValue null and both flags false.
        /// </summary>
        public HttpParam()
        {
        }

        /// <param name="xmlValueParam">Flags this property as a value in the xml message, not as a query string param</param>
        public HttpParam(string description, string exampleValue, bool mandatory = false, bool xmlValueParam = false) {
            ExampleValue = exampleValue;
            Mandatory = mandatory;
            XmlValueParam = xmlValueParam;
            Description = description;
        }

        public string Description { get; private set; }

        public bool Mandatory { get; private set; }

        /// <summary>
        /// Virtual so a subclass can supply an example computed at runtime instead of the
        /// constructor argument.
        /// </summary>
        public virtual string ExampleValue { get; private set; }

        public bool XmlValueParam { get; private set; }
    }
}
