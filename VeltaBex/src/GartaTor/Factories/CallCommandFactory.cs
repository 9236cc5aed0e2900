/*
 * Builds a CallCommand whose child elements are parsed through the shared CommandFactory with
 * hasCall set, so commands that need a call are accepted inside it.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.GartaTor.Commands.ThirdParty;

namespace VeltaBex.GartaTor.Factories
{
    internal class CallCommandFactory : GenericCommandFactory<CallCommand> 
    {
        private readonly CommandFactory _commandFactory;

        public CallCommandFactory(CommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }


        public override ICommand CreateCommand(XElement xElement, out CommandResult error)
        {
            List<ICommand> commands = null;
            if (xElement.HasElements)
            {
                commands = new List<ICommand>();
                foreach (var child in xElement.Elements())
                {
                    ICommand command = _commandFactory.CreateCommand(child, true, out error);
                    if (command != null)
                    {
                        commands.Add(command);
                    }
                    else
                    {
                        // One child that fails to parse aborts the whole command, and the child's
                        // error stays in error.
                        return null;
                    }
                }
            }
            // With no child elements, commands stays null and only the attribute parameters are
            // bound.
            return SetParameters(xElement, out error, new CallCommand(commands));
        }
    }
}
