/*
 * Holds one rule editor condition row as plain strings.
 */
using System.Web;

namespace VeltaBex.GUI.Dialplan
{
    public class RuleEditorSelectModel
    {
        public string Match { get; set; }
        public string Operator { get; set; }
        public string Parameter { get; set; }
        public string OptionalParameter { get; set; }
    }
}
