/*
 * Keeps a data coding octet from a reserved group as it is, without reading any fields from it.
 */
using BrireRex.SmsProtocols.Gsm.Pdus.Types;

namespace BrireRex.SmsProtocols.Gsm.Pdus
{
    class ReservedCodingGroup :DataCodingScheme
    {
        private byte dcs;
        public ReservedCodingGroup(byte dcs):base ( dcs)
        {
            this.dcs = dcs;
        }
    }
}
