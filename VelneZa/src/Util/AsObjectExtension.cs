/*
 * Converts objects to and from the gateway's AsObject by reflection over public properties.
 * ToAsObject wraps a simple value under a "value" key and otherwise copies each readable property,
 * recursing into nested objects and non-string collections; FromAsObject builds a new T and fills
 * only its simple-typed properties. Both skip any property whose read or conversion throws.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ozeki.MediaGateway;

namespace VelneZa.Util
{
    public static class AsObjectExtension
    {
        public static AsObject ToAsObject(this object obj)
        {
            var t = obj.GetType();
            var asObject = new AsObject();

            if (t.IsPrimitive || t == typeof(string) || t == typeof(decimal) || t == typeof(System.DateTime))
            {
                asObject.Add("value", obj);
                return asObject;
            }

            foreach (var p in t.GetProperties())
            {
                try {
                    if (typeof(string).IsAssignableFrom(p.PropertyType) == false && typeof(IEnumerable).IsAssignableFrom(p.PropertyType))
                    {
                        // Strings are excluded because they are IEnumerable of char. Each item is
                        // converted on its own, so a List<int> {1, 2} becomes an array of two {
                        // value: n } objects; a null collection throws and that property is
                        // skipped.
                        asObject.Add(p.Name, ((IEnumerable)p.GetValue(obj, null)).Cast<object>().Select(item => ToAsObject(item)).ToArray());
                    }
                    else
                    {
                        var value = p.GetValue(obj, null);
                        // Null non-collection values are left out rather than stored as null.
                        if (value != null)
                        {
                            var type = p.PropertyType;
                            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(System.DateTime))
                            {
                                asObject.Add(p.Name, value);
                            }
                            else
                            {
                                asObject.Add(p.Name, value.ToAsObject());
                            }
                        }
                    }
                }
                catch {
                    // The given property cannot be read and converted to AsObject.
                }
            }

            return asObject;
        }

        /// <summary>
        /// T needs a public parameterless constructor; a null asObj yields that fresh instance
        /// unchanged. Nested objects and collections are never read back.
        /// </summary>
        public static T FromAsObject<T>(this AsObject asObj)
        {
            var t = typeof(T);
            T returnObject = (T)System.Activator.CreateInstance(typeof(T));

            if (asObj == null)
            {
                return returnObject;
            }
            var properties = asObj.GetProperties();
            foreach (var property in t.GetProperties())
            {
                try {
                    var pType = property.PropertyType;
                    if (pType.IsPrimitive || pType.IsEnum || pType == typeof(string) || pType == typeof(decimal) || pType == typeof(System.DateTime))
                    {
                        // Keys match property names case-insensitively and the first match wins;
                        // with no match the default pair has a null Value, so the property keeps
                        // its default.
                        var entry = properties.FirstOrDefault(p => p.Key.ToLower() == property.Name.ToLower());
                        if (entry.Value != null)
                        {
                            // Enums are parsed from the value's text, so "Busy" gives
                            // ClientState.Busy; other types go through Convert.ChangeType, so 5.0
                            // for an int property gives 5.
                            if (pType.IsEnum)
                            {
                                property.SetValue(returnObject, System.Enum.Parse(pType, entry.Value.ToString()), null);
                            }
                            else
                            {
                                property.SetValue(returnObject, System.Convert.ChangeType(entry.Value, property.PropertyType), null);
                            }
                        }
                    }
                }
                catch { /*the conversion failed */ }
            }

            return returnObject;
        }
    }
}
