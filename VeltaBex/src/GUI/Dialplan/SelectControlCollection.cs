namespace VeltaBex.GUI.Dialplan
{
    /// <summary>
    /// Stores instances of the <see cref="SelectControlModel"/> and <see cref="RuleEditorModel"/>
    /// classes, so they can be converted to JSON as a single data structure.
    /// </summary>
    public class SelectControlCollection
    {
        /// <summary>
        /// Gets the select control model stored in the collection.
        /// </summary>
        public SelectControlModel SelectControlModel { get; private set; }
        /// <summary>
        /// Gets the rule editor model stored in the collection.
        /// </summary>
        public RuleEditorModel RuleEditorModel { get; private set; }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="selectControlModel">The select control model to store.</param>
        /// <param name="ruleEditorModel">The rule editor model to store.</param>
        public SelectControlCollection(SelectControlModel selectControlModel, RuleEditorModel ruleEditorModel)
        {
            // Both references are stored as given, and null is accepted for either.
            this.SelectControlModel = selectControlModel;
            this.RuleEditorModel = ruleEditorModel;
        }
    }
}
