/*
 * Binds name/value parameters onto properties marked with HttpParam, and formats name/value
 * collections as query strings. GetHttpParameterInfos reflects over a type once and caches its
 * parameter list per type. On later calls it rebuilds the entries with the current property values
 * of the given object. SetHttpParameters walks that list and converts each supplied string to the
 * property's type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Web;
using VeltaBex.GartaTor;

namespace VeltaBex.GartaTor
{
    public static class HttpEntityHelper
    {
         /// <summary>
         /// Shared across threads and only read or written under its own lock. Two threads that
         /// miss together both build a list, and the later write wins.
         /// </summary>
         static Dictionary<Type, List<HttpParamInfo>> _paramInfoCache = new Dictionary<Type, List<HttpParamInfo>>();
        public static bool SetHttpParameters(object entity, NameValueCollection parameters, out string missingParamName)
        {
            Type type = entity.GetType();
            missingParamName = null;
            var paramInfos = GetHttpParameterInfos(entity);
            foreach (var paramInfo in paramInfos)
            {
                var val = parameters[paramInfo.HttpParamName];
                
                // An absent optional parameter leaves the property unchanged. The first absent
                // mandatory one stops binding, and properties set before it keep their new values.
                if (val == null)
                {
                    if (!paramInfo.Mandatory)
                    {
                        continue;
                    }
                    missingParamName = paramInfo.HttpParamName;
                    return false;
                }
                PropertyInfo propertyInfo = type.GetProperty(paramInfo.PropertyName);
                try
                {
                    
                    // Converts the trimmed text to the property type, so " 15 " becomes int 15. A
                    // conversion failure is reported through missingParamName like a missing
                    // parameter.
                    propertyInfo.SetValue(entity, Convert.ChangeType(val.Trim(), propertyInfo.PropertyType), null);
                }
                catch (Exception e)
                {
                    missingParamName = paramInfo.HttpParamName;
                    return false;
                }
            }
            return true;
        }


        public static IEnumerable<HttpParamInfo> GetHttpParameterInfos(object entity)
        {
            List<HttpParamInfo> paramInfos;
            Type type = entity.GetType();
            bool cached;
            lock (_paramInfoCache)
            {
                cached = _paramInfoCache.TryGetValue(type, out paramInfos);
            }
            if (cached)
            {
                // Copies are returned with values read from this entity, because the cached
                // entries keep the values of the first entity seen.
                return paramInfos.Select(p => new HttpParamInfo
                {
                    PropertyName = p.PropertyName,
                    PropertyValue = type.GetProperty(p.PropertyName).GetValue(entity, null),
                    Mandatory = p.Mandatory,
                    XmlValueParam = p.XmlValueParam,
                    HttpParamName = p.HttpParamName
                }).ToList();
            }
            paramInfos = new List<HttpParamInfo>();
            foreach (var propertyInfo in type.GetProperties())
            {
                var attrs = propertyInfo.GetCustomAttributes(true);
                foreach (var attr in attrs)
                {
                    var param = attr as HttpParam;
                    if (param != null)
                    {
                        // The HTTP parameter name is the property name unchanged.
                        string httpParam = propertyInfo.Name;
                        object propertyValue = propertyInfo.GetValue(entity, null);
                        HttpParamInfo httpParamInfo = new HttpParamInfo
                        {
                            PropertyName = propertyInfo.Name,
                            PropertyValue = propertyValue,
                            Mandatory = param.Mandatory,
                            XmlValueParam = param.XmlValueParam,
                            HttpParamName = httpParam
                        };
                        paramInfos.Add(httpParamInfo);
                    }
                }
            }
            lock (_paramInfoCache)
            {
                _paramInfoCache[type] = paramInfos;
            }
            // The first call returns the same list instance that is now cached.
            return paramInfos;
        }

        public static string ToQueryString(NameValueCollection nvc)
        {
            // Each value of a multi-valued key becomes its own pair, URL-encoded: key "a" with "x
            // y" and "z" gives "?a=x+y&a=z".
            var array = (from key in nvc.AllKeys
                         from value in nvc.GetValues(key)
                         select string.Format("{0}={1}", HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(value)))
                .ToArray();
            // An empty collection yields "?" alone.
            return "?" + string.Join("&", array);
        }
    }
}
