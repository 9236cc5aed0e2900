/*
 * A factory for a command type T. A prototype instance built once answers the descriptive
 * properties, and CreateCommand builds a fresh command for each XML element and fills it.
 * Parameters are the public properties marked with HttpParam, found by reflection and cached per
 * runtime type in a static dictionary. SetXmlParameters takes each parameter from the element
 * attribute named after the property, or from the element's text for a mandatory value parameter.
 * It stops at the first parameter that is missing or that the command rejects, and reports its
 * name.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Reflection;
using GarmeNia.Settings;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Factories
{
    internal class GenericCommandFactory<T> : IGenericCommandFactory where T : ICommand
    {
        /// <summary>
        /// Used only to answer the descriptive properties; the commands handed out always come from
        /// new instances in CreateCommand.
        /// </summary>
        private readonly ICommand _commandPrototype;

        public string Name
        {
            get { return _commandPrototype.Name; }
        }

        public string Description
        {
            get { return _commandPrototype.Description; }
        }

        public bool RequestSupported
        {
            get { return _commandPrototype.RequestSupported; }
        }

        public bool ResponseSupported
        {
            get { return _commandPrototype.ResponseSupported; }
        }

        public bool NeedCall
        {
            get { return _commandPrototype.NeedCall; }
        }

        public CommandCategory Category
        {
            get { return _commandPrototype.Category; }
        }

        public List<ResponseCodes> Responses
        {
            get { return _commandPrototype.Responses; }
        }

        /// <summary>
        /// Dictionary for caching HTTP params of specific entity
        /// </summary>
        private static ConcurrentDictionary<Type, List<HttpParamInfo>> _paramInfoCache = new ConcurrentDictionary<Type, List<HttpParamInfo>>();

        public GenericCommandFactory()
        {
            // Activator.CreateInstance needs T to have a public parameterless constructor and
            // throws if it has none.
            _commandPrototype = (T)Activator.CreateInstance(typeof(T));
        }

        public Type GetCommandType()
        {
            return typeof(T);
        }

        /// <summary>
        /// Virtual so a subclass can build the command with constructor arguments and still reuse
        /// SetParameters.
        /// </summary>
        public virtual ICommand CreateCommand(XElement xElement, out CommandResult error)
        {
            T newCommand = (T)Activator.CreateInstance(typeof(T));
           
            return SetParameters(xElement, out error, newCommand);
        }

        /// <summary>
        /// On success returns the command and an Ok result. On failure returns null and an
        /// InvalidParameter result that names the parameter and the element's local name.
        /// </summary>
        protected ICommand SetParameters(XElement xElement, out CommandResult error, T command) {
            error = new CommandResult(ResponseCodes.Ok);

            string invalidParam;
            if (!SetXmlParameters(command, xElement, out invalidParam))
            {
                error = new CommandResult(ResponseCodes.InvalidParameter, invalidParam, xElement.Name.LocalName);
                return null;
            }

            return command;
        }

        /// <summary>
        /// Parses command's properties and looks for URL query string parameters
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static IEnumerable<HttpParamInfo> GetHttpParameterInfos(object entity)
        {
            // The cache key is the entity's runtime type, not T. The list, including each
            // PropertyValue read from the entity, is built once per type and returned unchanged
            // afterwards, so PropertyValue holds what the first entity of that type had.
            Type entityType = entity.GetType();

            List<HttpParamInfo> cachedParamInfos;
            if (_paramInfoCache.TryGetValue(entity.GetType(), out cachedParamInfos))
            {
                return cachedParamInfos;
            }

            cachedParamInfos = new List<HttpParamInfo>();

            PropertyInfo[] entityProperties = entityType.GetProperties();
            object[] propertyAttributes;

            foreach (PropertyInfo propertyInfo in entityProperties)
            {
                // Passing true includes inherited attributes, and GetProperties on the derived
                // type lists inherited public properties, so base-class parameters such as
                // AudioFile are found for subclasses.
                propertyAttributes = propertyInfo.GetCustomAttributes(true);
                foreach (object attribute in propertyAttributes)
                {
                    HttpParam httpAttribute = attribute as HttpParam;

                    if (httpAttribute != null)
                    {
                        string httpParam = propertyInfo.Name;
                        object value = propertyInfo.GetValue(entity, null);

                        HttpParamInfo httpParamInfo = new HttpParamInfo()
                        {
                            PropertyName = propertyInfo.Name,
                            PropertyValue = value,
                            Mandatory = httpAttribute.Mandatory,
                            XmlValueParam = httpAttribute.XmlValueParam,
                            HttpParamName = httpParam
                        };

                        cachedParamInfos.Add(httpParamInfo);
                    }

                }
            }

            // The indexer overwrites, so two threads building the list for the same type at once
            // just store equivalent lists instead of failing.
            _paramInfoCache[entityType] = cachedParamInfos;

            return cachedParamInfos;
        }

        public static bool SetXmlParameters(ICommand command, XElement xElement, out string missingParamName)
        {
            Type entityType = command.GetType();
            missingParamName = null;

            IEnumerable<HttpParamInfo> httpParams = GetHttpParameterInfos(command);

            // Tracks whether the element's text has already been used as a parameter value.
            bool defaultValueParamFound = false;

            foreach (HttpParamInfo httpParamInfo in httpParams)
            {
                string paramName = httpParamInfo.HttpParamName;
                
                PropertyInfo property = entityType.GetProperty(httpParamInfo.PropertyName);

                string paramValue;

                XAttribute paramAttribute = xElement.Attribute(paramName, true);

                if (paramAttribute == null)
                {
                    if (httpParamInfo.Mandatory)
                    {
                        // A missing mandatory attribute fails unless the parameter is an
                        // XmlValueParam and the element has no child elements. For a mandatory
                        // value parameter AudioFile, <Play>hello.wav</Play> supplies "hello.wav"
                        // from the text.
                        if (!httpParamInfo.XmlValueParam || xElement.HasElements)
                        {
                            missingParamName = httpParamInfo.HttpParamName;
                            return false;
                        }
                        else
                        {
                            if (defaultValueParamFound)
                            {
                                // Throws when a second mandatory value parameter needs the element
                                // text, because only one property may take it.
                                throw new Exception("DefaultParam attribute can be used only on one property");
                            }
                            else if (String.IsNullOrEmpty(xElement.Value))
                            {
                                missingParamName = httpParamInfo.HttpParamName;
                                return false;
                            }
                            paramValue = xElement.Value;
                            defaultValueParamFound = true;
                        }
                    }
                    else
                    {
                        // An optional parameter that is absent is skipped, so its property keeps
                        // the value set by the constructor, such as Repeat staying false.
                        continue;
                    }
                }
                else
                {
                    paramValue = paramAttribute.Value;
                }

                // The command converts and stores the string; a false return is reported through
                // the same out name as a missing parameter.
                bool success = command.SetParameter(property.Name, paramValue);

                if (!success)
                {
                    missingParamName = httpParamInfo.HttpParamName;
                    return false;
                }
            }

            return true;
        }
    }
}
