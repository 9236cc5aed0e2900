/*
 * Builds ReceiveAlarmNotificationCommand instances from elements that must have a "Received"
 * child. That child is passed to the command's constructor, and the remaining attribute parameters
 * are filled through the shared SetParameters. Without that child, the factory returns null with
 * an InvalidParameter result.
 */
using VeltaBex.GartaTor.Commands.ApiExtension;
using System.Xml.Linq;

namespace VeltaBex.GartaTor.Factories
{
    class ReceivedAlarmNotificationFactory : GenericCommandFactory<ReceiveAlarmNotificationCommand>
    {
        public override ICommand CreateCommand(XElement xElement, out CommandResult error)
        {
            XElement receiveElement = xElement.Element("Received");
            if(!xElement.HasElements || receiveElement == null)
            {
                error = new CommandResult(ResponseCodes.InvalidParameter, "Received node", "ReceiveAlarmNotification");
                return null;
            }
            ReceiveAlarmNotificationCommand command = new ReceiveAlarmNotificationCommand(receiveElement);

            command = (ReceiveAlarmNotificationCommand)SetParameters(xElement, out error, command);

            return command;
        }
    }
}
