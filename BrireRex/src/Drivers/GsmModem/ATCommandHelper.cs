/*
 * Keeps AT command strings in first-in, first-out order: AddCommand appends one, and GetCommand
 * removes the oldest or returns false with a null command once the queue is empty.
 */
using System.Collections.Generic;
using BrireRex.SmsProtocols.Gsm.Pdus;

namespace BrireRex.Drivers.GsmModem
{
	public class ATCommandHelper
	{
		Queue<string> subCommands;

		public ATCommandHelper()
		{
			subCommands = new Queue<string>();
		}

		public void AddCommand(string command)
		{
			subCommands.Enqueue(command);
		}

		public bool GetCommand(out string command)
		{
			command = null;
			if (subCommands.Count > 0)
			{
				command = subCommands.Dequeue();
				return true;
			}
			return false;
		}
	}
}
