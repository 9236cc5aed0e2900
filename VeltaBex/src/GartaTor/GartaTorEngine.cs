using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Web;
using System.Security;
using System.Xml;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// Provides functions to control the GartaTor parsing and processing.
    /// </summary>
    public class GartaTorEngine
    {
        CommandParser parser = new CommandParser();

        /// <summary>
        /// Can be null: variable replacement is then skipped and commands needing a call are
        /// rejected, but SetVar and SetArray will throw.
        /// </summary>
        readonly CommandContext _context;
        /// <summary>
        /// Holds only the latest batch; a new RunBatch replaces it without cancelling the earlier
        /// one.
        /// </summary>
        CommandSetExecutor executor;
        ICommand singleCommand;
        /// <summary>
        /// Event raised when an execution error occured while a command batch or single command is executed.
        /// </summary>
        public event EventHandler<CommandResultEventArgs> ErrorOccured;
        /// <summary>
        /// Event raised when a notification is sent in a command executed by this engine.
        /// </summary>
        public event EventHandler<NotificationEventArgs> NotificationSent;
        /// <summary>
        /// Event raised when every executed commands are finished.
        /// </summary>
        public event EventHandler<EventArgs> Completed;

        /// <summary>
        /// Creates an instance of the GartaTorEngine class with a valid command context.
        /// </summary>
        /// <param name="context"></param>
        public GartaTorEngine(CommandContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Sets a variable for variable replacement in GartaTor commands.
        /// </summary>
        /// <param name="varName">Key name of the variable.</param>
        /// <param name="value">Value to replace in the GartaTor.</param>
        public void SetVar(string varName, string value)
        {
            _context.SetVar(varName, value);
        }

        /// <summary>
        /// Sets an array to use of it in foreach commands.
        /// </summary>
        /// <param name="arrayName">Key name of the array.</param>
        /// <param name="value">The array.</param>
        public void SetArray(string arrayName, List<object> value)
        {
            _context.SetArray(arrayName, value);
        }

        /// <summary>
        /// Processes an GartaTor string containing one or more commands executes it/them asynchronously.
        /// </summary>
        /// <param name="gartator">GartaTor to process and execute.</param>
        public void RunBatch(string gartator)
        {
            // Variables are substituted before parsing, so values land in the raw GartaTor text and
            // can change its structure.
            gartator = ReplaceSetVariables(gartator, this._context);

            CommandResult parseError;
            // Commands that need a call are only accepted when the context has one.
            var validCommands = parser.ParseResponseXmlCommands(gartator, _context != null && _context.Call != null, out parseError);

            // A null result means a parse failure; Completed is still raised, so listeners always
            // get an end signal.
            if (validCommands == null)
            {
                OnErrorOccured(parseError);
                OnCompleted();
                return;
            }
            
            executor = new CommandSetExecutor(validCommands, _context);
            // Handlers are attached before Start so that events raised at once are not lost.
            executor.Completed += (s, e) => { OnCompleted();};
            executor.ErrorOccured += (s, e) => { OnErrorOccured(e.CommandResult);};
            executor.NotificationSent += (s, e) => { OnNotificationSent(e);};
            
            executor.Start();
        }

        /// <summary>
        /// Processes an GartaTor string containing one command and executes it.
        /// </summary>
        /// <param name="gartator">The GartaTor of the command.</param>
        /// <returns>Result of the command execution.</returns>
        public CommandResult RunSingleCommand(string gartator)
        {
            gartator = ReplaceSetVariables(gartator, this._context);

            CommandResult parseError;
            var validCommands = parser.ParseResponseXmlCommands(gartator, _context != null && _context.Call != null, out parseError);

            // On a parse error no event is raised; the error is only returned.
            if (validCommands == null)
            {
                return parseError;
            }
                        
            // Only the first command is run, and any later ones in the GartaTor are ignored.
            singleCommand = validCommands.FirstOrDefault();
            if (singleCommand == null)
            {
                // Empty GartaTor counts as success and completes at once.
                OnCompleted();
                return new CommandResult(ResponseCodes.Ok);
            }

            // Handlers are attached before Start so that a synchronous completion is not missed.
            singleCommand.Completed += (s, e) => { OnCompleted();};
            singleCommand.ErrorOccured += (s, e) => { OnErrorOccured(e.CommandResult);};
            singleCommand.NotificationSent += (s, e) => { OnNotificationSent(e);};

            var result = singleCommand.Start(_context);
            // A non-200 start result means the command will not finish by itself, so Completed is
            // raised here.
            if (result.Code != (int)ResponseCodes.Ok)
                OnCompleted();

            return result;
        }

        /// <summary>
        /// Parses a query string and generates an GartaTor command from it and executes it.
        /// </summary>
        /// <param name="query">Query string of aeb request. The command parameter has to be included in that query containing the name of an GartaTor command.</param>
        /// <returns>Result of the GartaTor command execution.</returns>
        public CommandResult RunFromRequest(string query)
        {
            // ParseQueryString URL-decodes both keys and values.
            NameValueCollection nvc = HttpUtility.ParseQueryString(query);

            var command = nvc["command"];
            if (command == null)
                return new CommandResult(ResponseCodes.ParseError, "Missing command parameter");

            // The command and key names are checked as XML names, since they go into the markup
            // unescaped; values are escaped instead.
            if (!IsXmlName(command))
                return new CommandResult(ResponseCodes.ParseError, "Invalid command name");

            StringBuilder sb = new StringBuilder();
            sb.Append("<GartaTor>");
            sb.AppendFormat("<{0}", command);

            foreach (var key in nvc.AllKeys)
            {
                // The command key names the element, so it must not also appear as an attribute.
                if (key == "command")
                    continue;

                if (!IsXmlName(key))
                    return new CommandResult(ResponseCodes.ParseError, "Invalid parameter name");

                // A key that repeats in the query gives a comma-joined value from nvc[key].
                sb.AppendFormat(" {0}=\"{1}\"", key, SecurityElement.Escape(nvc[key]));
            }

            sb.Append("/>");

            sb.Append("</GartaTor>");

            return RunSingleCommand(sb.ToString());
        }

        private static bool IsXmlName(string name)
        {
            // VerifyNCName throws on an empty string, so it is rejected here first.
            if (string.IsNullOrEmpty(name))
                return false;
            try
            {
                // NCName forbids colons, so prefixed names such as a:b are rejected.
                XmlConvert.VerifyNCName(name);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }
        /// <summary>
        /// Raises the ErrorOccured event.
        /// </summary>
        /// <param name="error">An object containing data about the error such as error message.</param>
        public void OnErrorOccured(CommandResult error)
        {
            if (ErrorOccured != null)
            {
                ErrorOccured(this, new CommandResultEventArgs(error));
            }
        }
        /// <summary>
        /// Raises the NotificationSent event.
        /// </summary>
        /// <param name="e">An object containing data about the notification.</param>
        public void OnNotificationSent(NotificationEventArgs e)
        {
            if (NotificationSent != null)
            {
                NotificationSent(this, e);
            }
        }
        /// <summary>
        /// Cancels the currently running command.
        /// </summary>
        public void Cancel()
        {
            // Each field is nulled after cancelling, so a second Cancel call does nothing.
            if (executor != null)
            {
                executor.Cancel();
                executor = null;
            }

            if (singleCommand != null)
            {
                singleCommand.Cancel();
                singleCommand = null;
            }
        }

        /// <summary>
        /// Decides whether an GartaTor is valid, contains one valid GartaTor, or contains error (therefore cannot be parsed).
        /// </summary>
        /// <param name="gartator">GartaTor to check.</param>
        /// <param name="hasCall">Pass true if a command can be accepted that needs to have call context.</param>
        /// <returns>Result with ResponseCodes.Ok Code if the GartaTor is valid, error message and code otherwise.</returns>
        public CommandResult IsValidSyntax(string gartator, bool hasCall)
        {
            CommandResult parseError;

            // This only parses and runs nothing; variables are not substituted here.
            var validCommands = parser.ParseResponseXmlCommands(gartator, hasCall, out parseError);

            if (validCommands == null)
            {
                return parseError;
            }

            return new CommandResult(ResponseCodes.Ok);
        }

        /// <summary>
        /// Replaces all variables in an GartaTor string with the current values.
        /// </summary>
        /// <param name="gartator">The GartaTor string to process.</param>
        /// <param name="context">Provides the context of the command execution.</param>
        /// <returns>The GartaTor with all variables substituted.</returns>
        protected string ReplaceSetVariables(string gartator, CommandContext context)
        {
            // With no context, variables stay as raw $name text.
            if (context == null)
                return gartator;

            // Variables are replaced one by one in the order they are listed, so a value
            // containing $other can be replaced again by a later variable.
            foreach (var var in context.GetVars())
            {
                gartator = ReplaceVariableToValue(gartator, var, context);
            }

            return gartator;
        }

        /// <summary>
        /// Replaces the value of a variable in an GartaTor string (command var with it's value var).
        /// </summary>
        /// <param name="gartator">The GartaTor string to process.</param>
        /// <param name="variable">Var to replace with it's variable.</param>
        /// <param name="context">Provides the context of the command execution.</param>
        /// <returns>The GartaTor with the selected variable substituted.</returns>
        protected string ReplaceVariableToValue(string gartator, KeyValuePair<string, string> variable, CommandContext context)
        {
            // The key is matched literally and case-insensitively, only when not followed by a word
            // character, so $id does not match the start of $idx. The value is inserted literally.
            return System.Text.RegularExpressions.Regex.Replace(gartator, "\\$" + System.Text.RegularExpressions.Regex.Escape(variable.Key) + "(?!\\w)",
                m => variable.Value, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Raises the Completed event.
        /// </summary>
        private void OnCompleted()
        {
            if (Completed != null)
            {
                Completed(this, EventArgs.Empty);
            }
        }
    }
}
