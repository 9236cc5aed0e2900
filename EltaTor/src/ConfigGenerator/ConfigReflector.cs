namespace EltaTor.ConfigGenerator
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Reflection;
    using EltaTor.ConfigGenerator.Extensions;
    using System.Web.Mvc;

    public static class ConfigReflector
    {
        /// <summary>
        /// Convenience method to transfer a form to an object.
        /// </summary>
        /// <typeparam name="T">The class type of the model to create</typeparam>
        /// <param name="receivedData"></param>
        /// <param name="bindingErrors">When given, gets one result for each number field that holds no number (left empty, only a [Required] one).</param>
        /// <returns></returns>
        public static T GetObjectFromReceivedData<T>(this FormCollection receivedData, List<ValidationResult> bindingErrors = null)
        {
            // T needs a public parameterless constructor; each public property is filled from the
            // form field of the same name.
            var retVal = System.Activator.CreateInstance<T>();
            var type = retVal.GetType();
            var properties = type.GetProperties();

            foreach (var property in properties)
            {
                // Nullable types convert as their underlying type, so "5" fills an int? property.
                var conversionType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                string value = null;
                bool converting = false;
                try
                {
                    value = receivedData[property.Name];
                    object newValue = null;
                    // A missing field skips conversion: non-primitive properties keep their
                    // constructor value, primitive ones are still passed null.
                    if (value != null)
                    {
                        value = value.Trim();
                        converting = true;

                        if (conversionType.IsEnum)
                        {
                            newValue = Enum.Parse(conversionType, value);
                        }
                        else
                        {
                            // Convert.ChangeType parses with the current culture.
                            newValue = Convert.ChangeType(value, conversionType);
                        }

                        converting = false;
                    }

                    if (newValue != null || property.PropertyType.IsPrimitive)
                    {
                        property.SetValue(retVal, newValue, null);
                    }

                    DataTypeAttribute dataTypeAttr = property.GetCustomAttribute<DataTypeAttribute>();
                    // Runs after, and overwrites, the assignment above.
                    if (dataTypeAttr != null && dataTypeAttr.CustomDataType == "Upload")
                    {
                        // Because the upload functionality requires that a javascript action is performed on the server,
                        // meaning the file is actually uploaded to the server, we can safely use this value directly as a 
                        // physical path
                        property.SetValue(retVal, UploadUtility.GetPhysicalPath(value), null);
                    }

                }
                catch (Exception e) when ((e is FormatException || e is OverflowException) && bindingErrors != null && !property.PropertyType.IsEnum
                    && Type.GetTypeCode(property.PropertyType) >= TypeCode.SByte && Type.GetTypeCode(property.PropertyType) <= TypeCode.Decimal && (receivedData[property.Name].Trim() != "" || property.GetCustomAttribute<RequiredAttribute>() != null))
                {
                    // Reached only with bindingErrors, for a declared numeric type whose value is
                    // non-blank or [Required]; enums are excluded explicitly since their type code
                    // is that of their underlying integer.
                    var display = property.GetCustomAttribute<DisplayAttribute>();
                    string name = display != null && display.Name != null ? display.Name : property.Name;
                    // A blank value gives the [Required] message; otherwise e.g. "abc" for Port
                    // gives "The value 'abc' is not valid for Port.", using the Display name when
                    // set.
                    bindingErrors.Add(new ValidationResult(property.Name, receivedData[property.Name].Trim() == "" ? property.GetCustomAttribute<RequiredAttribute>().FormatErrorMessage(name)
                        : string.Format("The value '{0}' is not valid for {1}.", receivedData[property.Name].Trim(), name)));
                }
                catch
                {
                    // Other failures are swallowed unless a non-empty value failed to convert to a
                    // simple type; e.g. "abc" for an int? property rethrows even with
                    // bindingErrors.
                    if (converting && value.Length > 0 && Type.GetTypeCode(conversionType) != TypeCode.Object)
                    {
                        throw;
                    }
                }
            }

            return retVal;
        }
    }
}
