/*
 * Turns objects into XML and back by reflection, guided by the remote attributes on their types
 * and properties, and uses the reading side to dispatch a call described in XML. Serialize walks
 * an object through CreateXElementClass and CreateXElementValue, which recurse into nested classes
 * and collections; CreateClass and CreateValue mirror that walk when building objects from
 * elements. Both directions pick properties the same way (those with the field attribute, or all
 * when the class attribute sets AllField, minus ignored ones) and name them the same way, so the
 * two sides must change together. InvokeMethod parses a request, rebuilds each argument from Args
 * and calls the named method on the target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.Serialization;
using System.IO;
using System.Globalization;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Remote
{
    public class ReflectionHelper
    {
        /// <summary>
        /// The whole object graph becomes one root element, which is saved to the stream.
        /// </summary>
        public static void Serialize(Stream stream, object o)
        {

           XElement xe = CreateXElementClass(o);
           xe.Save(stream);
        }

        /// <summary>
        /// Builds the element for one object and, when a parent is given, appends it there. The
        /// name is the caller's property name when given, else the class attribute's Name, else the
        /// friendly type name. When a property name differs from the runtime type name, a knownType
        /// attribute records that type so CreateValue can select it on reading; for example, a
        /// property Shape holding a Circle gives &lt;Shape knownType="Circle"&gt;.
        /// </summary>
        private static XElement CreateXElementClass(object o, XElement root = null, string className = null)
        {
            if (o == null)
                return root;

            Type type = o.GetType();
            RemoteClassAttribute rc = (RemoteClassAttribute)Attribute.GetCustomAttribute(type, typeof(RemoteClassAttribute));

            XElement current;
            if(className != null)
            {
                string friend = GetFriendlyTypeName(type);
                if (friend != className)
                    current = new XElement(className, new XAttribute("knownType", friend));
                else
                    current = new XElement(className);
            }
            else if (rc == null || rc.Name == null)
                current = new XElement(GetFriendlyTypeName(type));
            else
                current = new XElement(rc.Name);


            // With AllField set, every property is written, not only those carrying the field
            // attribute.
            bool isAll = rc != null && rc.AllField;

            if (root != null)
            {
                // The child is attached first; its content is added afterwards through the same
                // reference.
                root.Add(current);
            }

            // GetProperties() with no flags returns public properties only, while CreateClass also
            // reads non-public ones.
            PropertyInfo[] ps = type.GetProperties();

            foreach (PropertyInfo p in ps)
            {
                RemoteConfigFieldAttribute rcf = (RemoteConfigFieldAttribute)Attribute.GetCustomAttribute(p, typeof(RemoteConfigFieldAttribute));
                bool isAttribute = false;
                if(isAll || rcf != null)
                {
                    if(rcf != null)
                    {
                        // The field attribute can ask for an XML attribute instead of a child
                        // element, which only works for simple types.
                        isAttribute = rcf.IsAttribute;
                    }

                    Attribute ignoreField = Attribute.GetCustomAttribute(p, typeof(RemoteIgnoreFieldAttribute));
                    if(ignoreField == null)
                    {
                        // Passing null as the index arguments reads a plain, non-indexed property.
                        object v = p.GetValue(o, null);
                        string name = p.Name;
                        if(rcf != null && rcf.Name != null)
                        {
                            name = rcf.Name;
                        }

                        CreateXElementValue(v, current, name, isAttribute);

                    }
                }
            }

            return current;

        }

        /// <summary>
        /// Writes one property value under root: simple types become an attribute or a text
        /// element, collections become a wrapper element with one child per non-null item, and
        /// anything else recurses into CreateXElementClass with the property name as element name.
        /// </summary>
        private static void CreateXElementValue(object value, XElement root, string name, bool isAttribute)
        {
            if (value == null)
                return;

            Type type = value.GetType();

            if (IsSimpleType(type))
            {
                // TimeSpan is written in XmlConvert's duration form so CreateValue can read it
                // back with XmlConvert.ToTimeSpan; for example, 90 seconds becomes PT1M30S.
                if (type == typeof(TimeSpan))
                    value = XmlConvert.ToString((TimeSpan)value);

                if (isAttribute)
                {
                    root.Add(new XAttribute(name, value));
                    return;
                }

                root.Add(new XElement(name, value));
                return;
            }

            // Collections and nested classes cannot fit in an attribute, so a field marked
            // IsAttribute holding one ends serialization with SerializationException.
            if (isAttribute)
            {
                throw new SerializationException();
            }

            // Strings were handled above as simple types, so they never reach this collection
            // branch.
            if (value is IEnumerable)
            {
                XElement items = new XElement(name);
                root.Add(items);

                foreach (object item in (IEnumerable)value)
                {
                    if (item != null)
                    {
                        // Each item is named by its own runtime type name, e.g. a List<int> of 1
                        // and 2 gives <Values><Int32>1</Int32><Int32>2</Int32></Values>; reading
                        // back goes by position, not by these names.
                        CreateXElementValue(item, items, item.GetType().Name, isAttribute);
                    }
                }
                return;
            }

            CreateXElementClass(value, root, name);
        }



        /// <summary>
        /// Inverse of CreateXElementClass: constructs the type, allowing a non-public parameterless
        /// constructor, then fills matching properties. A property whose element or attribute is
        /// absent keeps its constructed value.
        /// </summary>
        private static object CreateClass(Type type, XElement root)
        {



            object o = Activator.CreateInstance(type, true);
            // An object implementing IRemoteTypeResolver may name a concrete type per field,
            // overriding the declared property type before the value is read.
            IRemoteTypeResolver resolver = o as IRemoteTypeResolver;



            RemoteClassAttribute rc = (RemoteClassAttribute)Attribute.GetCustomAttribute(type, typeof(RemoteClassAttribute));
            bool isAll = rc != null && rc.AllField;


            // Unlike the writer, non-public properties are read as well, so a field can be
            // restored through a private property.
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            foreach (PropertyInfo p in properties)
            {
                RemoteConfigFieldAttribute rcf = (RemoteConfigFieldAttribute)Attribute.GetCustomAttribute(p, typeof(RemoteConfigFieldAttribute));
                if (isAll || rcf != null)
                {
                    bool isAttribute = false;
                    if (rcf != null)
                    {
                        isAttribute = rcf.IsAttribute;
                    }

                    Attribute ignoreField = Attribute.GetCustomAttribute(p, typeof(RemoteIgnoreFieldAttribute));
                    if (ignoreField == null)
                    {
                        XElement xe = null;
                        string name = p.Name;
                        if (rcf != null && rcf.Name != null)
                        {
                            name = rcf.Name;
                        }
                        if (isAttribute)
                        {
                            XAttribute curr = root.Attribute(name);
                            if (curr != null)
                            {
                                // The attribute is wrapped in a temporary element so CreateValue
                                // can read every value through XElement.Value.
                                xe = new XElement(curr.Name, curr.Value);
                            }
                        }
                        else
                        {
                            xe = root.Element(name);
                        }

                        if (xe != null)
                        {

                            Type typeInfo = p.PropertyType;

                            if (resolver != null)
                            {
                                Type newType = resolver.GetType(name);
                                if (newType != null)
                                {
                                    typeInfo = newType;
                                }
                            }


                            object v = CreateValue(typeInfo, xe, isAttribute);
                            // When p reports no setter, the property is looked up again on its
                            // declaring type, where a private setter of a base class is visible; a
                            // property with no setter there either is left as constructed.
                            if (p.CanWrite)
                                p.SetValue(o, v, null);
                            else
                            {
                                PropertyInfo dp = p.DeclaringType.GetProperty(p.Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                                if (dp != null && dp.CanWrite)
                                    dp.SetValue(o, v, null);
                            }
                        }
                    }
                }
            }
            return o;
        }

        /// <summary>
        /// Converts one element's text or children into a value of typeDescription. Simple types
        /// are parsed from the text with the invariant culture, so the local number format plays no
        /// part; other types may first be narrowed to a known subtype and then become an array, a
        /// list or a nested class.
        /// </summary>
        private static object CreateValue(Type typeDescription, XElement root, bool isAttribute)
        {
            if (typeDescription.IsPrimitive || typeDescription == typeof(string) || typeDescription == typeof(decimal) || typeDescription == typeof(DateTime))
            {
                return Convert.ChangeType(root.Value, typeDescription, CultureInfo.InvariantCulture);
            }

            if (typeDescription == typeof(TimeSpan))
            {
                return XmlConvert.ToTimeSpan(root.Value);
            }

            if (typeDescription.IsEnum)
            {
                // Enum.Parse takes the member name the serializer wrote and, called this way, is
                // case-sensitive.
                return Enum.Parse(typeDescription, root.Value);
            }

            if (isAttribute)
            {
                throw new SerializationException();
            }

            XAttribute castType = root.Attribute("knownType");
            string friendlyName = null;
            if (castType != null)
            {
                friendlyName = castType.Value;
            }

            // Known-type attributes on the declared type list subtypes it may hold; one is chosen
            // when its class name equals the element name or the knownType value written by
            // CreateXElementClass. With no match the declared type is kept.
            List<RemoteKnownTypeAttribute> knownTypes = Attribute.GetCustomAttributes(typeDescription, typeof(RemoteKnownTypeAttribute)).Cast<RemoteKnownTypeAttribute>().ToList();
            if (knownTypes.Count > 0)
            {
                foreach (RemoteKnownTypeAttribute t in knownTypes)
                {
                    if (t.KnowType.Name == root.Name || (friendlyName != null && t.KnowType.Name == friendlyName))
                    {
                        typeDescription = t.KnowType;
                        break;
                    }
                }
            }


            // Any IEnumerable reaching here is rebuilt from the element's children in document
            // order.
            if (typeof(IEnumerable).IsAssignableFrom(typeDescription))
            {

                var elements = root.Elements().ToList();
                object enumerableObject = null;
                if (typeDescription.IsArray)
                {
                    Type atype = typeDescription.GetElementType();
                    enumerableObject = Array.CreateInstance(atype, elements.Count);

                    // dynamic indexing stores into an array whose element type is only known at
                    // run time.
                    for (int i = 0; i < elements.Count; i++)
                    {
                        ((dynamic)enumerableObject)[i] = CreateValue(atype, elements[i], isAttribute);
                    }
                }
                else
                {
                    // Non-array collections must be generic, have a parameterless constructor and
                    // implement IList; the first generic argument gives the item type.
                    Type atype = typeDescription.GetGenericArguments()[0];
                    enumerableObject = Activator.CreateInstance(typeDescription);

                    for (int i = 0; i < elements.Count; i++)
                    {
                        ((IList)enumerableObject).Add(CreateValue(atype, elements[i], isAttribute));
                    }
                }

                return enumerableObject;

            }

            return CreateClass(typeDescription, root);
        }

        /// <summary>
        /// Mirrors the text-stored types checked at the top of CreateValue; anything else is
        /// treated as a collection or a nested class.
        /// </summary>
        private static bool IsSimpleType(Type type)
        {
            return (type.IsPrimitive ||
                type == typeof(string) ||
                type == typeof(decimal) ||
                type == typeof(DateTime) ||
                type == typeof(TimeSpan) ||
                type.IsEnum);

        }

        /// <summary>
        /// Strips the generic arity suffix from the name, e.g. List&lt;string&gt; has Name List`1
        /// and yields List; non-generic types keep Name as is.
        /// </summary>
        public static string GetFriendlyTypeName(Type type)
        {
            if (!type.IsGenericType)
                return type.Name;

            string typeName = type.Name;

            int index = typeName.IndexOf("`");
            return typeName.Substring(0, index);
        }

        /// <summary>
        /// Reads one call request from the stream and invokes it on obj. The root carries a
        /// MethodName attribute and an Args child whose child elements are the arguments in
        /// parameter order; their element names are not used.
        /// </summary>
        public static void InvokeMethod(object obj, Stream stream)
        {
            string methodName = null;
            try
            {
                XElement xe;
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are ignored and no resolver is set, so no DTD content or external entities
                // are loaded while parsing.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    xe = XElement.Load(reader);
                }
                XElement args = xe.Element("Args");
                List<XElement> values = args.Elements().ToList();
                methodName = (string)xe.Attribute("MethodName");

                // Only non-public instance methods are looked up, by name alone; when none matches
                // the call ends without action.
                MethodInfo info = obj.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic);

                if (info == null)
                {
                    return;
                }

                List<object> argList = new List<object>();
                ParameterInfo[] parameters = info.GetParameters();
                for (int i = 0; i < parameters.Length; i++)
                {
                    var p = parameters[i];

                    object o = null;
                    // Simple parameters are parsed by CreateValue; every other parameter type is
                    // built directly by CreateClass.
                    if (IsSimpleType(p.ParameterType))
                    {
                        o = CreateValue(p.ParameterType, values[i], false);
                    }
                    else
                    {
                        o = CreateClass(p.ParameterType, values[i]);
                    }
                    argList.Add(o);
                }

                // Any return value of the invoked method is discarded.
                info.Invoke(obj, argList.ToArray());

            }
            catch (Exception ex)
            {

            }
        }
    }
}
