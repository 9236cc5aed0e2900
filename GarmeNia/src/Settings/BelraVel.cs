/*
 * Writes an object graph to XML and reads it back into a new instance of the type given to the
 * constructor, with attributes on classes and properties steering both directions. Serialize walks
 * public properties through CreateXElementClass and CreateXElementValue, which recurse into nested
 * objects and collections. Deserialize loads the XML and walks the same properties through
 * CreateClass and CreateValue, so naming, attribute-versus-element and encryption rules must stay
 * in step between the two halves. A property is included when it carries ConfigField or its class
 * has ConfigClass with AllField, and ConfigIgnoreField excludes it either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using GarmeNia.Settings.Attributes;
using System.Reflection;
using GarmeNia.Encryption;

namespace GarmeNia.Settings
{
    public class BelraVel
    {
        /// <summary>
        /// The type that Deserialize builds. Serialize uses the runtime type of its argument
        /// instead.
        /// </summary>
        Type rootType;

        public BelraVel(Type type)
        {
            rootType = type;
            // Runs at construction, so duplicate configured names on the root type fail before any
            // stream is read or written.
            ValidateType();
        }

        public void Serialize(Stream stream, object o)
        {
            XElement element = CreateXElementClass(o);
            element.Save(stream);
        }

        /// <summary>
        /// Returns the element for o and appends it to root when one is given. For nested
        /// properties, className replaces the class's own name as the element name. A null o adds
        /// nothing and returns root.
        /// </summary>
        private XElement CreateXElementClass(object o, XElement root = null, string className = null)
        {
            if (o == null)
            {
                return root;
            }

            Type type = o.GetType();
            ConfigClassAttribute classAttrib = (ConfigClassAttribute)Attribute.GetCustomAttribute(type, typeof(ConfigClassAttribute));

            XElement classElement;
            if (className != null)
            {
                string typeName = GetFriendlyTypeName(type);
                // When the runtime type name differs from the property name, it is stored in a
                // knownType attribute so CreateValue can choose the matching ConfigKnownType on
                // read. For example, a property Db holding a DbSettings is written as <Db
                // knownType="DbSettings">.
                if (typeName != className)
                {
                    classElement = new XElement(className,new XAttribute("knownType",typeName));
                }
                else
                {
                    classElement = new XElement(className);
                }
            }
            else if (classAttrib == null || classAttrib.Name == null)
            {

                classElement = new XElement(GetFriendlyTypeName(type));
            }
            else
            {
                classElement = new XElement(classAttrib.Name);
            }

            bool allField = classAttrib != null && classAttrib.AllField;

            if (root != null)
            {
                root.Add(classElement);
            }

            foreach (PropertyInfo propInfo in type.GetProperties())
            {
                ConfigFieldAttribute field = (ConfigFieldAttribute)Attribute.GetCustomAttribute(propInfo, typeof(ConfigFieldAttribute));
                bool configIsAttribute = false;

                if (!allField && field == null)
                {
                    continue;
                }

                if(field != null)
                {
                    configIsAttribute = field.IsAttribute;
                }

                // The ignore check comes after the inclusion checks, so it overrides both
                // ConfigField and AllField.
                Attribute ignoreAttrib = Attribute.GetCustomAttribute(propInfo, typeof(ConfigIgnoreFieldAttribute));
                if (ignoreAttrib != null)
                {
                    continue;
                }

                object value = propInfo.GetValue(o, null);

                Attribute encAttrib = Attribute.GetCustomAttribute(propInfo, typeof(EncryptAttribute));
                // Encryption happens before type dispatch, so the ciphertext is written as an
                // ordinary string. CreateClass decrypts at the same point on read.
                if (encAttrib != null)
                {
                    if (propInfo.PropertyType == typeof(string))
                    {
                        value = SymmetricEncryptor.Encrypt((string)value);
                    }
                    else
                    {
                        throw new InvalidDataException("Encrypt attributum csak string propertyn lehet");
                    }
                }

                string name = propInfo.Name;
                if (field != null && field.Name != null)
                {
                    name = field.Name;
                }

                // A null value writes nothing, so on read the property keeps its constructed
                // default.
                CreateXElementValue(value, classElement, name, configIsAttribute);
            }

            return classElement;
        }

        /// <summary>
        /// Simple values become an attribute or a child element called name. Other values must be
        /// elements: enumerables get a wrapper element with one child per item, and anything else
        /// recurses as a nested class.
        /// </summary>
        private void CreateXElementValue(object value, XElement root, string name, bool isAttribute)
        {
            if (value == null)
            {
                return;
            }

            Type propType = value.GetType();
            // String is matched here, before the IEnumerable branch below, because string also
            // implements IEnumerable.
            if (propType.IsPrimitive || propType.IsEnum || propType == typeof(string) || propType == typeof(decimal) || propType == typeof(DateTime) || propType == typeof(TimeSpan))
            {
                if (propType == typeof(TimeSpan))
                {
                    // TimeSpan becomes XML duration text, for example 1 h 30 min becomes PT1H30M,
                    // which CreateValue reads back with XmlConvert.ToTimeSpan. The other simple
                    // types are formatted by the XAttribute and XElement constructors.
                    value = System.Xml.XmlConvert.ToString((TimeSpan)value);
                }

                if (isAttribute)
                {
                    root.Add(new XAttribute(name, value));
                    return;
                }
                else
                {
                    root.Add(new XElement(name, value));
                    return;
                }
            }

            if (isAttribute)
            {
                throw new System.Runtime.Serialization.SerializationException();
            }

            if (value is System.Collections.IEnumerable)
            {
                XElement valueRoot = new XElement(name);
                root.Add(valueRoot);

                foreach (object item in (System.Collections.IEnumerable)value)
                {
                    if (item != null)
                    {
                        // Each item is named after its runtime class, which CreateValue matches
                        // against ConfigKnownType attributes to pick the item type on read. Null
                        // items are skipped, so a list read back can be shorter.
                        CreateXElementValue(item, valueRoot, item.GetType().Name, isAttribute);
                    }
                }
            }
            else
            {
                CreateXElementClass(value, root, name);
            }
        }

        /// <summary>
        /// Parses with DTDs prohibited, no XmlResolver and whitespace-only text ignored, then
        /// builds rootType from the root element. The root element's name is not compared with
        /// anything.
        /// </summary>
        public object Deserialize(Stream stream)
        {
            System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
            readerSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            readerSettings.IgnoreWhitespace = true;

            XElement root;
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(stream, readerSettings))
            {
                root = XElement.Load(reader);
            }

            return CreateClass(rootType, root);
        }

        private object CreateClass(Type type, XElement root)
        {
            // The true argument allows a non-public parameterless constructor. Properties absent
            // from the XML keep whatever that constructor set.
            object newInstance = Activator.CreateInstance(type, true);

            XElement classElement = root;

            ConfigClassAttribute classAttrib = (ConfigClassAttribute)Attribute.GetCustomAttribute(type, typeof(ConfigClassAttribute));
            bool allField = classAttrib != null && classAttrib.AllField;
            foreach (PropertyInfo propInfo in type.GetProperties())
            {
                ConfigFieldAttribute field = (ConfigFieldAttribute)Attribute.GetCustomAttribute(propInfo, typeof(ConfigFieldAttribute));
                if (!allField && field == null)
                {
                    continue;
                }

                bool configIsAttribute = false;
                if (field != null)
                {
                    configIsAttribute = field.IsAttribute;
                }

                Attribute ignoreAttrib = Attribute.GetCustomAttribute(propInfo, typeof(ConfigIgnoreFieldAttribute));
                if (ignoreAttrib != null)
                {
                    continue;
                }


                XElement fieldElem = null;
                string name = propInfo.Name;
                if (field != null && field.Name != null)
                {
                    name = field.Name;
                }

                // An attribute value is copied into a temporary element so that decryption and
                // CreateValue handle both forms the same way. Attribute lookup uses the exact
                // name, while element lookup falls back to a case-insensitive match.
                if (configIsAttribute)
                {
                    var attribute = classElement.Attribute(name);
                    if(attribute != null)
                    {
                        fieldElem = new XElement(attribute.Name,attribute.Value);    
                    }
                }
                else
                {
                    fieldElem = classElement.Element(name, true);
                }
     
                if (fieldElem != null)
                {
                    Attribute encAttrib = Attribute.GetCustomAttribute(propInfo, typeof(EncryptAttribute));
                    if (encAttrib != null)
                    {
                        if (propInfo.PropertyType == typeof(string))
                        {
                            // The text is replaced before conversion, which is why only string
                            // properties may be encrypted.
                            fieldElem.Value = SymmetricEncryptor.Decrypt(fieldElem.Value);
                        }
                        else
                        {
                            throw new InvalidDataException("Encrypt attributum csak string propertyn lehet");
                        }
                    }

                    object value = CreateValue(propInfo.PropertyType, fieldElem, configIsAttribute);

                    propInfo.SetValue(newInstance , value ,null );
                }
            }

            return newInstance ;
        }

        /// <summary>
        /// Converts an element's text or children into typeDescription. For complex types it first
        /// narrows the type through ConfigKnownType attributes declared on it, then builds
        /// collections item by item or recurses into CreateClass.
        /// </summary>
        private object CreateValue(Type typeDescription, XElement root, bool isAttribute)
        {
            if (typeDescription.IsPrimitive || typeDescription == typeof(string)
                || typeDescription == typeof(decimal)
                || typeDescription == typeof(DateTime))
            {
                // The values are written in XML's invariant form, so they are read with the
                // invariant culture, whatever the machine's culture is.
                return Convert.ChangeType(root.Value, typeDescription, System.Globalization.CultureInfo.InvariantCulture);
            }

            if (typeDescription == typeof(TimeSpan))
            {
                return System.Xml.XmlConvert.ToTimeSpan(root.Value);
            }

            if (typeDescription.IsEnum)
            {
                // Enums are written by name through the element constructor, so parsing the name
                // restores them. This overload of Enum.Parse is case-sensitive.
                return Enum.Parse(typeDescription, root.Value);
            }

            if (isAttribute)
            {
                throw new System.Runtime.Serialization.SerializationException();
            }

            XAttribute knownTypeAttrib = root.Attribute("knownType");
            string knownType = null;
            if (knownTypeAttrib != null)
            {
                knownType = knownTypeAttrib.Value;
            }

            List<ConfigKnownTypeAttribute> knownTypeList = Attribute.GetCustomAttributes(typeDescription, typeof(ConfigKnownTypeAttribute)).Cast<ConfigKnownTypeAttribute>().ToList();

            if (knownTypeList.Count() > 0)
            {
                foreach (ConfigKnownTypeAttribute configKnownType in knownTypeList)
                {
                    // A known type matches either by the element's own name, as for collection
                    // items, or by its knownType attribute, as for nested properties. The first
                    // match in attribute order wins.
                    if (configKnownType.KnowType.Name == root.Name || (knownType != null && configKnownType.KnowType.Name == knownType))
                    {
                        typeDescription = configKnownType.KnowType;
                        break;
                    }
                }
            }

            // String was already handled above, so only real collections reach this branch.
            if (typeof(System.Collections.IEnumerable).IsAssignableFrom(typeDescription))
            {
                object list;

                List<XElement> elements = root.Elements().ToList();

                if (typeDescription.IsArray)
                {

                    Type elementType = typeDescription.GetElementType();
                    // The array length equals the child element count, so three <Int32> children
                    // give an int[3].
                    list = Array.CreateInstance(elementType, elements.Count);
                    for (int i = 0; i < elements.Count; i++)
                    {
                        ((dynamic)list)[i] = (dynamic)CreateValue(elementType, elements[i], isAttribute);
                    }

                }
                else
                {
                    // Non-array collections need a public parameterless constructor and an Add
                    // method, and their first generic argument is taken as the item type.
                    Type elementType = typeDescription.GetGenericArguments()[0];
                    list = Activator.CreateInstance(typeDescription);
                    for (int i = 0; i < elements.Count; i++)
                    {
                        ((dynamic)list).Add((dynamic)CreateValue(elementType, elements[i], isAttribute));
                    }
                }


                return list;
            }

            return CreateClass(typeDescription, root);
        }



        /// <summary>
        /// Removes the generic arity suffix so generic types give valid element names, for example
        /// List`1 becomes List.
        /// </summary>
        public static string GetFriendlyTypeName(Type type)
        {
            if (!type.IsGenericType)
            {
                return type.Name;
            }
            else
            {
                string name = type.Name;
                int index = name.IndexOf("`");
                return name.Substring(0, index);
            }
        }

        /// <summary>
        /// Throws when two public properties of the root type map to the same configured name.
        /// Every property is counted, marked or not, but only the root type's own properties are
        /// examined.
        /// </summary>
        private void ValidateType()
        {
            HashSet<string> fieldNameSet = new HashSet<string>();

            foreach (PropertyInfo propInfo in rootType.GetProperties())
            {
                ConfigFieldAttribute field = (ConfigFieldAttribute)Attribute.GetCustomAttribute(propInfo, typeof(ConfigFieldAttribute));
                string configName;

                if (field != null && field.Name != null)
                {
                    configName = field.Name;
                }
                else
                {
                    configName = propInfo.Name;
                }


                if (!fieldNameSet.Add(configName))
                {
                    throw new System.Runtime.Serialization.SerializationException("Cannot be use same property name in configuration class.");
                }
            }
        }
    }

    public static class XElementExtensions
    {
        /// <summary>
        /// Tries an exact match first. With ignoreCase, it then returns the first child whose local
        /// name equals name after both are lower-cased invariantly, or null if none matches.
        /// </summary>
        public static XElement Element(this XElement element, XName name, bool ignoreCase)
        {
            XElement result = element.Element(name);

            if (result != null)
            {
                return result;
            }


            if (!ignoreCase)
            {
                return null;
            }

            var possibleResult = element.Elements().Where(e => e.Name.LocalName.ToString().ToLowerInvariant() == name.ToString().ToLowerInvariant());

            if (possibleResult.Any())
            {
                return possibleResult.First();
            }

            return null;
        }

        /// <summary>
        /// Uses the same lookup order as Element, applied to the element's attributes.
        /// </summary>
        public static XAttribute Attribute(this XElement element, XName name, bool ignoreCase)
        {
            XAttribute result = element.Attribute(name);

            if (result != null)
            {
                return result;
            }


            if (!ignoreCase)
            {
                return null;
            }


            var possibleResult = element.Attributes().Where(e => e.Name.LocalName.ToString().ToLowerInvariant() == name.ToString().ToLowerInvariant());
            if (possibleResult.Any())
            {
                return possibleResult.First();
            }

            return null;
        }
    }
}
