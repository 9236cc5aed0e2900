#region Imports

using System;
using GarmeNia.Util;
using log4net;

#endregion

namespace BrireRex.Drivers.Common
{
	/// <summary>
	/// EvenArgs for incoming messages
	/// </summary>
	public class MessagePacketEventArgs : EventArgs
	{
		/// <summary>
		/// Set only in the constructor.
		/// </summary>
		public MessagePacket Msgpacket { get; private set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="msgpacket">The incoming SMS</param>
		public MessagePacketEventArgs(MessagePacket msgpacket)
		{
			Msgpacket = msgpacket;
		}
	}

}
