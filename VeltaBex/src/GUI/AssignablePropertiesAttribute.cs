using System;
using System.Collections.Generic;
using System.Linq;

namespace VeltaBex.GUI
{
    /// <summary>
    /// Defines a custom attribute that declares a list of properties that can be assigned to other properties.
    /// E.g. a property "AuthID" has a value of "1001"; whereas a property "Username" has an atribute of "AssignablePropertiesAttribute("AuthID')".
    /// In this case, the value of the property "Username" is copyed from "AuthID" in the client-side.
    /// Used in the configurator model classes.
    /// </summary>
    public class AssignablePropertiesAttribute : Attribute
    {
        /// <summary>
        /// Gets the names of the properties that the declared property can be assigned.
        /// </summary>
        public List<string> Properties { get; private set; }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="properties">The names of the properties that the declared property can be assigned.</param>
        public AssignablePropertiesAttribute(params string[] properties)
        {
            // The array is copied, so changing the caller's array later does not affect the
            // attribute. An attribute with no arguments gives an empty list.
            Properties = new List<string>(properties);
        }
    }
}
