/*
 * Turns JsClass descriptions into JavaScript source and moves values between C# and script.
 * ToJsClass emits a constructor function whose methods forward to globals named class name plus
 * function key, which JsEngine binds before running the script. CreateInstance writes a var
 * statement that calls that constructor. ToClass copies a script object's own properties onto a
 * new C# instance by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Jint.Native.Object;
using Jint.Native;

namespace VelneZa.JsEngine
{
    public static class JsExtension
    {
        public static string ToJsClass(this JsClass jsClass)
        {
            StringBuilder classBuilder = new StringBuilder();

            // Layout: function Name(ctorProps) { then CustomJavascript, a newline, the property
            // assignments and the method wrappers, closed by \r\n}; for class userInfoService with
            // no constructor properties the header is function userInfoService() {.
            classBuilder.AppendFormat("function {0}({5}) {{{3}{4}{1}{2}\r\n}}",
                jsClass.ClassName,
                GetParametersString(jsClass),
                GetFunctionsString(jsClass),
                 jsClass.CustomJavascript,
                 Environment.NewLine,
                 GetConstructorString(jsClass));

            return classBuilder.ToString();
        }

        /// <summary>
        /// Produces the same class block that JsEngine puts at the start of its script, without
        /// AdditionalJavascript or the raw code.
        /// </summary>
        public static string GetJsClasses(this JsEngine engine)
        {
            string jsCodes = string.Empty;
            foreach (var jsClass in engine.Classes)
            {
                  jsCodes += jsClass.ToJsClass();
                  jsCodes += Environment.NewLine;
           }

            return jsCodes;
        }

        public static string CreateInstance(this JsClass jsClass, string instanceName, params object[] args)
        {
            // Example: CreateInstance("u", "a'b", 5) on class Person gives var u = new
            // Person('a\'b', 5); followed by a newline.
            return string.Format("var {0} = new {1}({2});{3}", instanceName, jsClass.ClassName, GetParameterString(args), Environment.NewLine);
        }

        public static T ToClass<T>(this ObjectInstance obj)
        {
            Type classType = typeof(T);

            try
            {
                // Needs a public parameterless constructor; if creation throws, the outer catch
                // returns default(T).
                T instance = Activator.CreateInstance<T>();

                foreach (var objKeyValue in obj.GetOwnProperties())
                {
                    // Matching is by exact JS property name, and keys without a same-named public
                    // C# property are ignored.
                    PropertyInfo prop = classType.GetProperty(objKeyValue.Key);

                    if (prop != null)
                    {
                        try
                        {
                            if (objKeyValue.Value != null && objKeyValue.Value.Value != null)
                            {
                                // A value that Convert.ChangeType cannot turn into the property
                                // type, or a failing setter, skips only that property while the
                                // rest are still copied.
                                prop.SetValue(instance, Convert.ChangeType(objKeyValue.Value.Value.ToObject(), prop.PropertyType),
                                              null);
                            }
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                }

                return instance;
            }
            catch (Exception) { }

            return default(T);
        }


        public static string ToPropertiesString(this object obj)
        {
            StringBuilder builder = new StringBuilder();
            Type type = obj.GetType();

            try
            {
                foreach (PropertyInfo prop in type.GetProperties())
                {
                    object value = prop.GetValue(obj, null);

                    if (value != null)
                    {
                        // Each non-null public property is written as Name: value; and an
                        // exception stops the loop, returning what was built so far.
                        builder.Append(prop.Name).Append(": ").Append(value).Append(";");
                    }
                }
            }
            catch (Exception) { }

            return builder.ToString();
        }
   

        #region private methods

        private static string EscapeJsString(string value)
        {
            // Backslashes are doubled first so that the backslashes added for quotes and line
            // breaks are not doubled again, which lets the result sit inside a single-quoted JS
            // literal.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string GetParameterString(params object[] args)
        {
            string allParameterString = string.Empty;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] is string)
                {
                    // Strings are quoted and escaped while other values use ToString, so ("x", 3)
                    // gives 'x', 3.
                    allParameterString += "'" + EscapeJsString(args[i].ToString()) + "'";
                }
                else
                {
                    allParameterString += args[i].ToString();
                }

                if (i < args.Length - 1)
                {
                    allParameterString += ", ";
                }
            }

            return allParameterString;
        }

        private static string GetConstructorString(JsClass jsClass)
        {
            return string.Join(", ", jsClass.ConstructorProperties);
        }

        private static string GetParametersString(JsClass jsClass)
        {
            StringBuilder builder = new StringBuilder();

            foreach (var constructorProperty in jsClass.ConstructorProperties)
            {
                // Each constructor parameter is stored on the instance under its own name.
                builder.AppendFormat("   this.{0} = {0};", constructorProperty).Append(Environment.NewLine);
            }

            foreach (KeyValuePair<string, object> kvp in jsClass.Properties)
            {
                if (kvp.Value is string)
                {
                    builder.AppendFormat("   this.{0} = '{1}';", kvp.Key, EscapeJsString((string)kvp.Value)).Append(Environment.NewLine);
                }
                else
                {
                    // A null value is written as the JS literal null; other non-strings use their
                    // ToString text, so 5 gives this.count = 5;.
                    builder.AppendFormat("   this.{0} = {1};", kvp.Key, kvp.Value ?? "null").Append(Environment.NewLine);
                }
            }

            return builder.ToString();
        }

        private static string GetFunctionsString(JsClass jsClass)
        {
            StringBuilder builder = new StringBuilder();
            string function;

            foreach (var keyValuePair in jsClass.Functions)
            {
               // Wrapper parameter names come from the delegate's C# method, so a
               // GetUserById(string id) delegate under key getUserById in class userInfoService
               // becomes this.getUserById = function (id) { return userInfoServicegetUserById(id);
               // }.
               ParameterInfo[] parameters =  keyValuePair.Value.Method.GetParameters();
                string parameterNames = string.Join(",", parameters.Select(p => p.Name));

                // Void methods omit return, so their wrapper evaluates to undefined.
                if (keyValuePair.Value.Method.ReturnType != typeof(void))
                {
                    function = string.Format("return {0}{1}({2})", jsClass.ClassName, keyValuePair.Key, parameterNames);
                }
                else
                {
                    function = string.Format("{0}{1}({2})", jsClass.ClassName, keyValuePair.Key, parameterNames);
                }
                  
                builder.AppendFormat("   this.{0} = function ({2}) {{ \r\n        {1};\r\n    }};", keyValuePair.Key, function, parameterNames);
                builder.Append(Environment.NewLine);
            }

            return builder.ToString();
        }

        #endregion
    }
}
