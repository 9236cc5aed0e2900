using System;
using System.Collections.Generic;
using System.Xml.Linq;
using VeltaBex.GartaTor.Factories;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// This class handles the parsing of GartaTor after a command execution.
    /// </summary>
    public class CommandParser
    {
        private CommandFactory _commandFactory;

        public CommandParser()
        {
            _commandFactory = new CommandFactory();
        }

        /// <summary>
        /// Parses the command xml after an HTTP response.
        /// </summary>
        /// <param name="xml">GartaTor document</param>
        public List<ICommand> ParseResponseXmlCommands(string xml, bool hasCall, out CommandResult error)
        {
            XElement mainElement;
            List<ICommand> list = new List<ICommand>();

            try
            {
                mainElement = XElement.Parse(xml);
            }
            catch (Exception e)
            {
                error = new CommandResult(ResponseCodes.ParseError, e.Message);
                return null;
            }

            // The root name is compared case-insensitively, so <response>, <Response> and
            // <GARTATOR> are all accepted.
            if (mainElement.Name.LocalName.ToLower() != "response" && mainElement.Name.LocalName.ToLower() != "gartator")
            {
                error = new CommandResult(ResponseCodes.ParseError, "GartaTor document need to be nested between <Response></Reponse> or <GartaTor></GartaTor>");
                return null;
            }

            ICommand command;

            // Only direct child elements become commands; the first one the factory rejects aborts
            // the whole parse, so no partial list is ever returned.
            foreach (XElement xCommand in mainElement.Elements())
            {
                // The factory sets error here, so on a null command the caller receives the
                // factory's error rather than a null one.
                command = _commandFactory.CreateCommand(xCommand, hasCall, out error);
                if (command == null)
                {
                    return null;
                }
                list.Add(command);
            }

            // Error is null only on success; an empty root yields an empty list, not null.
            error = null;
            return list;
            
        }
    }
}
