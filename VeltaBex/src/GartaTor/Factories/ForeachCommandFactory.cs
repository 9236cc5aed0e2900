/*
 * Builds a ForeachCommand. The base parameters are bound first, then each child element is
 * test-parsed through the shared CommandFactory so a bad body rejects the loop at once. The
 * element's full XML text and the factory are stored on the command.
 */
using System;
using System.Xml.Linq;
using VeltaBex.GartaTor.Commands.Common;

namespace VeltaBex.GartaTor.Factories
{
    class ForeachCommandFactory : GenericCommandFactory<ForeachCommand>
    {
        private CommandFactory commandFactory;

        public ForeachCommandFactory(CommandFactory commandFactory)
        {
            this.commandFactory = commandFactory;
        }

        public override ICommand CreateCommand(XElement xElement, out CommandResult error)
        {
            var command = base.CreateCommand(xElement, out error);
            if (error.Code != (int)ResponseCodes.Ok)
            {
                return command;
            }
            //verify GartaTor
            error = IsValidGartaTor(xElement);
            if (error.Code != (int)ResponseCodes.Ok)
            {
                // A child's error replaces the base result, and the loop command is dropped.
                return null;
            }
            var foreachCommand = (ForeachCommand) command;
            // The body is kept as XML text; the children parsed during validation are discarded.
            foreachCommand.CommandXML = xElement.ToString();
            foreachCommand.CommandFactory = commandFactory;
            return command;
        }


        public CommandResult IsValidGartaTor(XElement xElement)
        {
            CommandResult result = new CommandResult(ResponseCodes.Ok);
            try
            {
                if (xElement.HasElements)
                {
                    foreach (var child in xElement.Elements())
                    {
                        //check element is valid
                        commandFactory.CreateCommand(child, true, out result);
                        if (result.Code != (int) ResponseCodes.Ok)
                        {
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from parsing children become a ParseError with the exception message.
                return new CommandResult(ResponseCodes.ParseError, ex.Message);
            }
            return result;
        }
    }
}
