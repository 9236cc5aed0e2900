namespace EltaTor.ConfigGenerator.Extensions
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Class containing extension methods for various reflection classes,
    /// generally providing easier access to Attribute values.
    /// </summary>
    public static class CustomAttributeExtension
    {
        /// <summary>
        /// Convenience method for getting CustomAttributes bound to properties.
        /// </summary>
        /// <typeparam name="T">The attribute type</typeparam>
        /// <param name="propertyInfo"></param>
        /// <returns></returns>
        public static T GetCustomAttribute<T>(this PropertyInfo propertyInfo)
        {
            // First match or null. For properties the inherit flag has no effect, so attributes on
            // an overridden base property are not found.
            var attributes = propertyInfo.GetCustomAttributes(typeof(T), true);
            return (T)attributes.FirstOrDefault();
        }

        /// <summary>
        /// Convenience method for CustomAttributes bound to methods
        /// </summary>
        /// <typeparam name="T">The attribute type</typeparam>
        /// <param name="methodInfo"></param>
        /// <returns></returns>
        public static T GetCustomAttribute<T>(this MethodInfo methodInfo)
        {
            // For methods inherit applies, so an override also sees inheritable attributes of the
            // base method.
            var attributes = methodInfo.GetCustomAttributes(typeof(T), true);
            return (T)attributes.FirstOrDefault();
        }

        /// <summary>
        /// Convenience method for getting CustomAttribute bound to members
        /// </summary>
        /// <typeparam name="T">The attribute type</typeparam>
        /// <param name="memberInfo">The member type</param>
        /// <returns></returns>
        public static T GetCustomMemberAttribute<T>(this MemberInfo memberInfo)
        {
            var attributes = memberInfo.GetCustomAttributes(typeof(T), true);
            return (T)attributes.FirstOrDefault();
        }


        /// <summary>
        /// Gets the display name for the given enum, based on the display attribute
        /// or simply returning its .ToString value.
        /// </summary>
        /// <param name="type">The enum type</param>
        /// <param name="member">The member of the enum type</param>
        /// <returns></returns>
        public static string GetEnumDisplayName(this Type type, string member)
        {
            // Non-enum types, unknown members and a missing or empty Display name return member
            // unchanged; e.g. Fax with [Display(Name = "Fax line")] gives "Fax line".
            if (!type.IsEnum)
                return member;

            var members = type.GetMember(member);

            if (members.Length > 0)
            {
                var attribute = members[0].GetCustomMemberAttribute<DisplayAttribute>();

                if (attribute != null)
                    if (!string.IsNullOrEmpty(attribute.Name))
                        return attribute.Name;
            }
            return member;
        }

        /// <summary>
        /// For a given Enum, will return the name of the member with a matching display attribute value.
        /// </summary>
        /// <param name="enumType">The enum type</param>
        /// <param name="displayName">The display name</param>
        /// <returns></returns>
        public static T GetEnumMemberFromDisplayName<T>(this T enumType, string displayName)
        {
            // enumType only fixes T; its value is unused. Matching is exact and case-sensitive,
            // and members without a Display name never match.
            var type = typeof(T);

            if (!type.IsEnum)
                return default(T);

            foreach (var enumValue in Enum.GetValues(type))
            {
                string strValue = enumValue.ToString();
                var members = type.GetMember(strValue);
                var attribute = members[0].GetCustomMemberAttribute<DisplayAttribute>();

                if (attribute != null && !string.IsNullOrWhiteSpace(attribute.Name) && attribute.Name == displayName)
                {
                    return (T)Enum.Parse(type, members[0].Name);
                }
            }

            // For an enum, default(T) is the zero value, so a miss looks like a match on a member
            // equal to zero.
            return default(T);
        }


        /// <summary>
        /// Gets the value of the property as T, converting it to a string when T is string
        /// </summary>
        /// <param name="propertyInfo">The property on its own</param>
        /// <param name="sourceObj">The original model</param>
        /// <returns></returns>
        public static T GetValue<T>(this PropertyInfo propertyInfo, Object sourceObj) where T : class
        {
            // Null for a null value or one of another type, except that with T string a non-string
            // value gives its ToString, e.g. 5060 gives "5060".
            var retVal = propertyInfo.GetValue(sourceObj, null);
            if (retVal != null)
            {
                if (retVal is T)
                {
                    return (T)retVal;
                }

                // Only allow implicit casting of T to string
                if (!(retVal is string) && typeof(T) == typeof(string))
                {
                    return retVal.ToString() as T;
                }
            }

            return null;
        }
    }
}
