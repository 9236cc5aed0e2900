/*
 * Data shape for one call in the active-calls reply, filled by XmlSerializer by matching child
 * elements to these property names; LcdDisplayUpdater reads StartTime, CallerId and CalleeDialed.
 */
using System;
using System.Xml.Serialization;

namespace CyvaTec.HttpApiModels
{
    public class CallInfo
    {
        public string CallState { get; set; }
        public string CallId { get; set; }
        public string Source { get; set; }
        public string CallerId { get; set; }
        public string Destination { get; set; }
        public DateTime StartTime { get; set; }
        public double RingDuration { get; set; }
        public double TalkDuration { get; set; }
        public string CallerDialed { get; set; }
        public string CalleeDialed { get; set; }
    }
}
