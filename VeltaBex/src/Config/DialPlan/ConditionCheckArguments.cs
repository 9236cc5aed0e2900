/*
 * Holds a serializable string-to-string Checks map, created empty in the constructor so callers
 * can add entries without a null check.
 */
using System;
using System.Collections.Generic;

namespace VeltaBex.Config.DialPlan
{
    [Serializable]
    public class ConditionCheckArguments
    {
        public Dictionary<string, string> Checks { get; set; }

        public ConditionCheckArguments()
        {
            Checks = new Dictionary<string, string>();
        }
    }
}
