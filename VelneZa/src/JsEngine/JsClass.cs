using System;
using System.Collections.Generic;

namespace VelneZa.JsEngine
{
    public class JsClass
    {
        public JsClass(string className)
        {
            ClassName = className;
            Functions = new Dictionary<string, Delegate>();
            Properties = new Dictionary<string, object>();
            ConstructorProperties = new List<string>();
        }

        public string ClassName { get; private set; }
        public Dictionary<string, Delegate> Functions { get; private set; }
        public Dictionary<string, object> Properties { get; private set; }
        public List<string> ConstructorProperties { get; private set; }
        public string CustomJavascript { get; set; }
    }
}
