/*
 * Data-contract view model carrying the command and notification lists a docs view renders. Both
 * lists are assigned only by the constructor and are stored as the references passed in.
 */
using VeltaBex.GartaTor;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DradaRia.GUI.Model
{
    [DataContract()]
    public class DocsModel
    {
        public DocsModel(List<CommandInfo> commands, List<NotificationInfo> notifications)
        {
            Notifications = notifications;
            Commands = commands;
        }

        [DataMember()]
        public List<CommandInfo> Commands
        {
            get;
            private set;
        }

        [DataMember()]
        public List<NotificationInfo> Notifications
        {
            get;
            private set;
        }
    }
}
