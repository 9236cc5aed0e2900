/*
 * Presents an existing client as an outside line: the base RTMP client receives the client and
 * properties with a null third argument, the line keeps its id and reports no phone numbers.
 */
using Ozeki.MediaGateway;
using Ozeki.VoIP;
using VeltaBex;
using System.Collections.Generic;

namespace VelneZa.Client.Clients
{
    class OutsidelineRTMPClient : RTMPClient, IOutsideLine
    {
        public OutsidelineRTMPClient(IClient client, string lineId, AsObject properties)
            :base(client, properties, null)
        {
            LineId = lineId;
        }

        #region IOutsideLine implementation
        public string LineId { get; private set; }

        public IEnumerable<string> GetPhoneNumbers()
        {
            return new List<string>();
        }
        #endregion
    }
}
