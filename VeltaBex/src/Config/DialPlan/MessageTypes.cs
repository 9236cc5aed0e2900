/*
 * Lists the message type names by reading the class's own const fields through reflection, so
 * GetMessageTypes picks up a new const string without any change to the method.
 */
using System.Collections.Generic;
using System.Reflection;

namespace VeltaBex.Config.DialPlan
{
    public class MessageTypes
    {
        public const string InstantMessage = "Message";
        public const string Email = "Email";
        public const string SMS = "SMS";
        public const string Report = "Report";

        public static List<string> GetMessageTypes()
        {
            System.Type t = typeof(MessageTypes);
            FieldInfo[] fields = t.GetFields();
            List<string> result = new List<string>();

            foreach (var fieldInfo in fields)
            {
                
                // IsLiteral keeps only const fields, and the cast means a non-string const would
                // throw InvalidCastException; the four constants give four names in the order
                // GetFields returns them.
                if(fieldInfo.IsLiteral)
                {
                    result.Add((string)fieldInfo.GetValue(t));
                }
                
            }

            return result;
        }
    }
}
