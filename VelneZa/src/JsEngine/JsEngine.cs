/*
 * Runs JavaScript through a Jint engine with registered C# classes available to the script.
 * Execute first binds every delegate of every class under the class name plus the function key. It
 * then runs one script made of the generated class wrappers, then AdditionalJavascript, then the
 * raw code, and converts the completion value to T.
 */
using System.Collections.Generic;
using Jint;
using Jint.Native;
using Jint.Parser;

namespace VelneZa.JsEngine
{
    public class JsEngine
    {
        private string rawCode;
        private Engine jsEngine;

        public List<JsClass> Classes { get; private set; }
        public string AdditionalJavascript { get; set; }

        public string JsCode
        {
            get { return GetConcatenatedCode(rawCode); }
            set { rawCode = value; }
        }


       #region ctor

        public JsEngine()
        {
            Classes = new List<JsClass>();
            jsEngine = new Engine();
            rawCode = null;
        }


        #endregion

        public void SetParameter(string parameterName, object parameterValue)
        {
            jsEngine.SetValue(parameterName, parameterValue);
        }

        public T Execute<T>() where T : class
        {
            foreach (var jsClass in Classes)
            {
                foreach (KeyValuePair<string, System.Delegate> kvp in jsClass.Functions)
                {
                    // For class userInfoService and key getUsers the global name is
                    // userInfoServicegetUsers, which is the name the generated wrapper function
                    // calls.
                    jsEngine.SetValue(jsClass.ClassName + kvp.Key, kvp.Value);
                }
            }
           
            JsValue returnValue = jsEngine.Execute(JsCode, new ParserOptions { Tolerant = true }).GetCompletionValue();

            if (returnValue.IsObject()) //converting a JavaScript object (JsObject instance) to a C# object
            {
                return returnValue.AsObject().ToClass<T>();
            }
           
             // A non-object result is cast with as, so a value that is not a T yields null.
             return returnValue.ToObject() as T;
        }

        private string GetConcatenatedCode(string rawCode)
        {
            string jsCodes = string.Empty;
            foreach (var jsClass in Classes)
            {
                jsCodes += jsClass.ToJsClass();
                jsCodes += System.Environment.NewLine;
            }

            jsCodes += AdditionalJavascript;
            jsCodes += System.Environment.NewLine;
            jsCodes += rawCode;
            return jsCodes;
        }
    }
}
