/*
 * Holds one row of the call recording grid: the rule's ID, profile name, recording path and
 * format, enabled state, a recording condition text and a link to its configuration.
 */
using VeltaBex.Config.CallRecording;
using EltaTor;
using EltaTor.Templates.Grid;

namespace MelleTra.GUI.CallRecording
{
    class CallRecordingGridItem : IGridControlItem
    {
        public string ID { get; set; }
        public string ProfileName { get; set; }
        public string RecordingPath { get; set; }
        public RecordingFormat RecordingFormat { get; set; }
        public ActionLink ConfigLink { get; set; }
        public bool Enabled { get; set; }
        public string RecordingCondition { get; set; }
    }
}
