/*
 * Carries the selected rule filter and display options for a filter selection view.
 */
namespace VeltaBex.GUI.Dialplan {
    public class RuleFilterSelectionModel {
        public RuleFilterType SelectedFilter { get; set; }
        public bool ShortFilterNames { get; set; }
        public string OnChangeAction { get; set; }
    }
}
