/*
 * Describes one TCP message: size, data type and channel are fixed at construction, while the raw
 * bytes are settable and decoded lazily as UTF-8 text.
 */
using System;
using System.Text;

namespace OPSSDKCommon.TCP
{
    public class TcpMessage : EventArgs
    {
        private string DataString;

        public TcpMessage(int size, int dataType, int channelId)
        {
            this.Size = size;
            this.DataType = dataType;
            this.ChannelId = channelId;
        }
        public int ChannelId
        {
            get;
            private set;
        }

        public int DataType
        {
            get;
            private set;
        }

        public int Size
        {
            get;
            private set;
        }

        public byte[] Data { get; set; }

        /// <summary>
        /// Decodes once and caches the result. Null Data returns empty without caching, but Data
        /// replaced after a decode is not read again.
        /// </summary>
        public string GetDataAsString()
        {
            if (DataString == null)
            {
                if (this.Data == null)
                    return string.Empty;

                DataString = Encoding.UTF8.GetString(this.Data);
            }
            return DataString;
        }
    }
}
