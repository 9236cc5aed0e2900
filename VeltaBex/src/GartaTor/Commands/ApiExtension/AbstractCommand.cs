/*
 * Gives every command its parameter handling and its completion logic. A parameter is matched by
 * name, case-insensitively, to a public property. A value without '$' is converted and assigned at
 * once; one with '$' is kept and resolved at Start against the context's variables. Start then
 * hands over to the subclass's OnStarted. Completion goes through OnCompleted, which runs at most
 * once per instance: it runs OnCleanUp and then raises Completed. Subclasses can parse nested
 * command markup with ParseGartaTor and push notifications out with SendNotification.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Threading;
using VeltaBex.GartaTor.Responses;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    public abstract class AbstractCommand : ICommand
    {
        protected CommandContext InnerCommandContext;
        protected CommandContext OriginalContext;

        public abstract string Name { get; }

        public abstract string Description { get; }

        public abstract bool RequestSupported { get; }

        public abstract bool ResponseSupported { get; }

        public abstract bool NeedCall { get; }

        public abstract List<ResponseCodes> Responses { get; }
        
        public event EventHandler<CommandResultEventArgs> Completed;
        
        public event EventHandler<CommandResultEventArgs> ErrorOccured;

        public event EventHandler<NotificationEventArgs> NotificationSent;

        public abstract CommandCategory Category { get; }

        public abstract CommandResult OnStarted(CommandContext context);

        /// <summary>
        /// Matches a '$' followed by letters, digits and dots. In "at $caller." the match is
        /// "$caller.", including the trailing dot.
        /// </summary>
        private static Regex regex = new Regex(@"\$[a-zA-Z0-9\.]+",RegexOptions.Compiled);
        private Dictionary<string, string> variableParameters;
        private Type type;

        private int isCompleted;

        protected AbstractCommand()
        {
            type = this.GetType();
            variableParameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Sets the variable parameters and starts the command execution.
        /// </summary>
        public CommandResult Start(CommandContext context)
        {
            // Variable values are resolved again on every Start, using the context passed in. The
            // first one that fails to convert aborts with InvalidParameter, and OnStarted is not
            // called.
            bool variablesSet =  SetVariableParameters(context);
            if (!variablesSet)
            {
                return new CommandResult(ResponseCodes.InvalidParameter);
            }
            return OnStarted(context);
        }

        /// <summary>
        /// Sets the parameter with the given name.
        /// </summary>
        public bool SetParameter(string paramName, string value)
        {
            if (!IsValidParameterName(paramName))
                return false;

            // Any value containing '$' is stored for later and not checked now. A later call with
            // the same name replaces the stored value.
            if (value.Contains("$"))
            {
                variableParameters[paramName] = value;
                return true;
            }

            return SetValue(paramName, value);
        }

        protected string ReplaceVariableToValue(string value, CommandContext context)
        {
            return regex.Replace(value, (match) =>
            {
                string varName = match.Value.Substring(1);
                // Only one trailing dot is dropped, so "$caller." looks up "caller" and "$a.b"
                // looks up "a.b". A lone "$." stays ".".
                if (varName.EndsWith(".") && varName.Length > 1)
                {
                    varName = varName.Substring(0, varName.Length - 1);
                }

                var output = context.GetVar(varName);
                // An unknown variable becomes an empty string. For example, "Hi $name" becomes "Hi
                // " when name is unset.
                if (output == null)
                {
                    return string.Empty;
                }
                return output.ToString();
            });
        }

        /// <summary>
        /// Sets the variable parameters.
        /// </summary>
        private bool SetVariableParameters(CommandContext context)
        {
            foreach (var kvp in this.variableParameters)
            {
                //Replace variables in the parameter values, with the variables values and set the parameters to command members.
                string parameterValue = ReplaceVariableToValue(kvp.Value, context);
                if (!SetValue(kvp.Key, parameterValue))
                    return false;
            }
            return true;
        }

        private bool SetValue(string paramName, string value)
        {
            string paramValue = null;
            try
            {
                // The value is trimmed before conversion, so "  42 " sets an int property to 42.
                paramValue = value.Trim();
                PropertyInfo propertyInfo = 
                    type.GetProperties().FirstOrDefault(item => item.Name.ToLower() == paramName.ToLower());
                if (propertyInfo == null)
                    return false;

                // A value that cannot be converted, such as "abc" for an int, throws and gives
                // false. Matching a get-only property such as Name also throws here and gives
                // false.
                propertyInfo.SetValue(this, Convert.ChangeType(paramValue, propertyInfo.PropertyType), null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Validates the parameter name.
        /// </summary>
        private bool IsValidParameterName(string paramName)
        {
            return type.GetProperties().FirstOrDefault(item => item.Name.ToLower() == paramName.ToLower()) != null;
        }

        public void Cancel()
        {
            OnCancel();
            OnCompleted();
        }

        protected void OnCompleted(bool backPressed = false)
        {
            // Only the first caller sets the flag from 0 to 1 and goes on. Later calls from any
            // thread return at once. The flag is never reset, so an instance completes only once.
            if (Interlocked.Exchange(ref isCompleted, 1) != 0)
            {
                return;
            }

            try
            {
                // Exceptions from cleanup are swallowed so that Completed is still raised.
                OnCleanUp();
            }
            catch (Exception)
            {
            }

            // The result is always Ok; only the back-pressed flag varies.
            EventHandler<CommandResultEventArgs> handler = Completed;
            if (handler != null)
                handler(this, new CommandResultEventArgs(new CommandResult(ResponseCodes.Ok), null, backPressed));
        }

        protected virtual void OnCleanUp()
        {
        }

        protected virtual void OnCancel()
        {
        }

        protected void OnErrorOccured(CommandResult error, string to)
        {
            EventHandler<CommandResultEventArgs> handler = ErrorOccured;
            if (handler != null)
                handler(this, new CommandResultEventArgs(error, to));
        }

        protected List<ICommand> ParseGartaTor(string gartator)
        {
            // Null or empty input returns null. A parse failure raises ErrorOccured and returns an
            // empty list, so callers can tell the two apart.
            if (string.IsNullOrEmpty(gartator))
                return null;

            List<ICommand> parsedCommands = null;
            CommandParser parser = new CommandParser();
            CommandResult errorCommandResult;
            parsedCommands = parser.ParseResponseXmlCommands(gartator, InnerCommandContext != null && (InnerCommandContext.Call != null), out errorCommandResult);
            if (parsedCommands == null)
            {
                this.OnErrorOccured(errorCommandResult, null);
                return new List<ICommand>();
            }

            return parsedCommands;
        }

        /// <summary>
        /// Handlers are invoked synchronously, so any reply they place on the arguments is already
        /// there when this returns. CommandSetExecutor forwards these notifications through its own
        /// NotificationSent event.
        /// </summary>
        protected string SendNotification(HttpNotification notification, string to)
        {
            EventHandler<NotificationEventArgs> handler = NotificationSent;
            NotificationEventArgs args = new NotificationEventArgs(notification, to);
            if (handler != null)
                handler(this, args);

            // Handlers may set ResponseGartaTor on the arguments; that is the value returned, or
            // null if no handler set it.
            return args.ResponseGartaTor;
        }
    }
}
