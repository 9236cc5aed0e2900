/*
 * Builds a UserInputCommand from its InitialCommands and Inputs child elements, binds the
 * attribute parameters, then validates the digit and timeout settings and fills in defaults.
 */
using System.Xml.Linq;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Factories
{
    internal class UserInputCommandFactory : GenericCommandFactory<UserInputCommand>
    {
        private readonly CommandFactory _commandFactory;

        public UserInputCommandFactory(CommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public override ICommand CreateCommand(XElement xElement, out CommandResult error)
        {
            UserInputCommand command = new UserInputCommand(_commandFactory, xElement.Element("InitialCommands"), xElement.Element("Inputs"));
            command = (UserInputCommand)SetParameters(xElement, out error, command);
            if (error.Code != (int) ResponseCodes.Ok)
            {
                // A binding error returns the command with the error, unlike the validation
                // failures below, which return null.
                return command;
            }
            // The checks form one chain, so only the first broken rule is reported: MinDigits 5
            // with MaxDigits 3 gives the MaxDigits message.
            if (command.Digits < 0)
            {
                error = new CommandResult(ResponseCodes.InvalidParameter, "Digits cannot be an negative number", "UserInput");
            }
            else if (command.MinDigits < 0)
            {
                error = new CommandResult(ResponseCodes.InvalidParameter, "MinDigits cannot be an negative number", "UserInput");
            }
            else if (command.MaxDigits < 0)
            {
                error = new CommandResult(ResponseCodes.InvalidParameter, "MaxDigits cannot be an negative number", "UserInput");
            }
            else if (command.MinDigits > command.MaxDigits)
            {
                error = new CommandResult(ResponseCodes.InvalidParameter, "MaxDigits cannot be lesser than MinDigits", "UserInput");
            }
            else if (command.Timeout < 0)
            {
                error = new CommandResult(ResponseCodes.InvalidParameter, "Timout cannot be lesser than 0");
            }
            // When Digits and MaxDigits are both 0, Digits becomes 1; otherwise a zero MinDigits
            // becomes 1. Digits 0, MinDigits 0, MaxDigits 4 ends with MinDigits 1.
            if (command.Digits == 0 && command.MaxDigits == 0 && command.MaxDigits == 0)
            {
                command.Digits = 1;
            }
            else if (command.MinDigits == 0)
            {
                command.MinDigits = 1;
            }
            // Defaults are applied before this test, and a failed validation discards the command.
            if (error.Code != (int) ResponseCodes.Ok)
            {
                return null;
            }
            return command;
        }
    }
}
