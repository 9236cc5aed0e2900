/*
 * Case-insensitive string property bag: every key is lowercased before use, Add keeps the first
 * value, Set only changes existing keys and Get returns an empty string for a missing key.
 */
using System.Collections.Generic;

namespace VeltaBex.Config.DialPlan
{
    public class ModifierArguments
    {


        public Dictionary<string, string> Properties { get; set; }

        public ModifierArguments()
        {
            Properties = new Dictionary<string, string>();
        }

        public string Get(string type)
        {
            string key = type.ToLower();

            if (Properties.ContainsKey(key))
            {
                return Properties[key];
            }

            return string.Empty;
        }

        /// <summary>
        /// Duplicates are ignored, not replaced: Add("Caller", "1") then Add("CALLER", "2") leaves
        /// "1" under "caller".
        /// </summary>
        public void Add(string type, string value)
        {
            string key = type.ToLower();


            if (Properties.ContainsKey(key))
            {
                return;
            }

            Properties.Add(key, value);
        }

        /// <summary>
        /// Set never creates a key, so it does nothing for a key that was not added first.
        /// </summary>
        internal void Set(string type, string value)
        {
            string key = type.ToLower();

            if (!Properties.ContainsKey(key))
            {
                return;
            }

            Properties[key] = value;
        }

    }
}
