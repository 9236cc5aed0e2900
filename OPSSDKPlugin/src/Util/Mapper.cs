/*
 * Copies values between two types by matching property names. The constructor pairs the public
 * properties that both types declare under the same name. Map builds a TConverted from a T, and
 * ReverseMap builds a T from a TConverted. Each creates the target with Activator.CreateInstance,
 * which also accepts a non-public parameterless constructor. Each then reads every paired value
 * into a dictionary keyed by name and writes those values through the setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace OPSSDKPlugin.Util
{
    class Mapper<T, TConverted>
    {
        #region Fields
        /// <summary>
        /// The two lists are paired by position: index i in both refers to the same property name.
        /// </summary>
        private List<PropertyInfo> properties;
        private List<PropertyInfo> convertedProperties;
        #endregion

        #region Constructors
        public Mapper()
        {
            Type type = typeof(T);
            Type convertedType = typeof(TConverted);

            List<string> baseProperties = type.GetProperties().Select(item => item.Name).ToList();
            List<string> convertedModProperties = convertedType.GetProperties().Select(item => item.Name).ToList();

            properties = new List<PropertyInfo>();
            convertedProperties = new List<PropertyInfo>();

            // Pairs follow the property order of TConverted, and names found in only one type are
            // skipped. For example, if T has Id, Name and Age and TConverted has Name, Id and
            // Email, the pairs are Name and Id. Email keeps its default value, and Age is never
            // read.
            foreach (string propName in convertedModProperties)
            {
                if (baseProperties.Contains(propName))
                {
                    properties.Add(type.GetProperty(propName));
                    convertedProperties.Add(convertedType.GetProperty(propName));
                }
            }
        }
        #endregion

        public TConverted Map(T item)
        {
            Dictionary<string, object> valuesByName = new Dictionary<string, object>();
            // Passing true allows a non-public parameterless constructor. A type with no
            // parameterless constructor throws MissingMethodException.
            TConverted result = (TConverted)Activator.CreateInstance(typeof(TConverted), true);

            foreach (PropertyInfo prop in this.properties)
            {
                object value = prop.GetValue(item, null);
                // Values are passed through without conversion. A target property of a type that
                // cannot take the value, such as an int value going into a string property, makes
                // SetValue throw ArgumentException.
                valuesByName.Add(prop.Name, value);
            }

            foreach (PropertyInfo prop in convertedProperties)
            {
                if (prop.CanWrite)
                {
                    prop.SetValue(result, valuesByName[prop.Name], null);
                }
                else
                {
                    // Read-only properties go through the declaring type's lookup instead, and are
                    // skipped when that has no setter either.
                    PropertyInfo declared = prop.DeclaringType.GetProperty(prop.Name);
                    if (declared.CanWrite)
                    {
                        declared.SetValue(result, valuesByName[prop.Name], null);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Works the same way as Map in the other direction. It reads the paired properties of
        /// TConverted and writes them onto a new T, under the same constructor and type rules.
        /// </summary>
        public T ReverseMap(TConverted item)
        {
            Dictionary<string, object> valuesByName = new Dictionary<string, object>();
            T result = (T)Activator.CreateInstance(typeof(T), true);

            foreach (PropertyInfo prop in convertedProperties)
            {
                object value = prop.GetValue(item, null);
                valuesByName.Add(prop.Name, value);
            }

            foreach (PropertyInfo prop in this.properties)
            {
                if (prop.CanWrite)
                {
                    prop.SetValue(result, valuesByName[prop.Name], null);
                }
                else
                {
                    PropertyInfo declared = prop.DeclaringType.GetProperty(prop.Name);
                    if (declared.CanWrite)
                    {
                        declared.SetValue(result, valuesByName[prop.Name], null);
                    }
                }
            }

            return result;
        }
    }
}
