/*
 * Reply shapes for HTTP API commands; ListActiveCallsResult maps a Response root element and adds
 * the list of active calls that the LCD updater reads.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CyvaTec.HttpApiModels
{
    public class CommandResult : HttpNotification
    {
        public int Code { get; set; }

        public string Message { get; set; }

        public string SmsId { get; set; }

    }

    [XmlRoot("Response")]
    public class ListActiveCallsResult : CommandResult
    {
        public List<CallInfo> ActiveCalls { get; set; }

    }
}
