/*
 * Contract for senders that deliver a batch of notification messages to a list of destinations at
 * once, and expose a Completed event.
 */
using System;
using System.Collections.Generic;
using VeltaBex.NotificationManager;

namespace ZenvoNo.NotificationManager.Senders
{
	interface ISender
	{
		event EventHandler Completed;
		void SendNotificationsImmediately(List<string> destinations, List<NotificationMessage> messages);
	}
}
