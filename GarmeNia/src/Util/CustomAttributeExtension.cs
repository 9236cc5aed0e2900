/*
 * Reflection helpers that return the first matching custom attribute of a property, method or
 * member, inherited ones included, and read a property value as a requested reference type.
 */
using System.Linq;
using System.Reflection;

namespace GarmeNia.Util
{
    public static class CustomAttributeExtension
    {
        public static T GetCustomAttribute<T>(this PropertyInfo propertyInfo)
        {
            object[] attributes = propertyInfo.GetCustomAttributes(typeof (T), true);
            // FirstOrDefault yields null when no such attribute exists.
            return (T) attributes.FirstOrDefault();
        }

        public static T GetCustomAttribute<T>(this MethodInfo methodInfo)
        {
            object[] attributes = methodInfo.GetCustomAttributes(typeof (T), true);
            return (T) attributes.FirstOrDefault();
        }

        public static T GetCustomMemberAttribute<T>(this MemberInfo memberInfo)
        {
            object[] atributes = memberInfo.GetCustomAttributes(typeof (T), true);

            return (T) atributes.FirstOrDefault();
        }

        /// <summary>
        /// Returns the value when it is already a T. When T is string and the value is not, it
        /// returns the value's ToString, so an int 42 becomes "42". Otherwise, or when the value is
        /// null, it returns null.
        /// </summary>
        public static T GetValue<T>(this PropertyInfo propertyInfo, object sourceObj)
            where T : class
        {
            object val = propertyInfo.GetValue(sourceObj, null);
            if (val != null)
            {
                if (val is T)
                {
                    return (T) val;
                }

                if (!(val is string) && typeof (T) == typeof (string))
                {
                    return val.ToString() as T;
                }
            }

            return default(T);
        }
    }
}
