/*
 * Runs a block of command XML once for each element of a named array from the command context,
 * exposing the current element as context variables before each pass. OnStarted drives the loop on
 * its own thread: it builds a fresh CommandSetExecutor per element, starts it, then blocks on an
 * AutoResetEvent that the executor's Completed handler signals, so passes run strictly one after
 * another. Errors and notifications from each executor are forwarded through this command's own
 * OnErrorOccured and SendNotification.
 */
using System;
using System.Collections.Generic;
using VeltaBex.GartaTor.Factories;
using System.Threading;
using System.Xml.Linq;
using VeltaBex.GartaTor.Commands.ApiExtension;

namespace VeltaBex.GartaTor.Commands.Common
{
    internal class ForeachCommand : AbstractCommand
    {
        #region VARIABLES

        CommandSetExecutor commandSetExecutor;
        int currentIndex;
        AutoResetEvent autoResetEvent;

        #endregion

        #region CONSTRUCTORS

        public ForeachCommand():base()
        {
            // Created unsignaled, so the first WaitOne in OnStarted blocks until a pass completes;
            // being auto-reset, it closes again after each release.
            autoResetEvent = new AutoResetEvent(false);
        }

        #endregion

        #region PARAMETERS

        [HttpParam("", "", true, false)]
        public string Source { get; private set; }
        
        public string CommandXML { get; set; }

        public CommandFactory CommandFactory { get; set; }

        #endregion

        #region ICOMMAND MEMBERS

        /// <summary>
        /// Gets command name.
        /// </summary>
        public override string Name { get { return "Foreach"; } }

        /// <summary>
        /// Gets the command description.
        /// </summary>
        public override string Description
        {
            get { return "TODO"; }
        }

        /// <summary>
        /// Gets whether command supports request.
        /// </summary>
        public override bool RequestSupported { get { return false; } }

        /// <summary>
        /// Gets whether command supports response.
        /// </summary>
        public override bool ResponseSupported { get { return false; } }

        /// <summary>
        /// Gets whether the command will require a call.
        /// </summary>
        public override bool NeedCall { get { return false; } }

        /// <summary>
        /// Gets a list of response codes.
        /// </summary>
        public override List<ResponseCodes> Responses { get { return new List<ResponseCodes>(); } }

        /// <summary>
        /// Gets the command category.
        /// </summary>
        public override CommandCategory Category { get { return CommandCategory.Misc; } }

        /// <summary>
        /// Should be called when the command started.
        /// </summary>
        /// <param name="context">Context of command.</param>
        /// <returns>State of command.</returns>
        public override CommandResult OnStarted(CommandContext context)
        {
            // A missing array gives InvalidParameter before any commands are parsed.
            List<object> list = context.GetArray(Source);
            if (list == null)
                return new CommandResult(ResponseCodes.InvalidParameter);

            // With no command XML there is nothing to run, so Ok is returned at once.
            if (CommandXML == null)
                return new CommandResult(ResponseCodes.Ok);
            
            foreach (object item in list)
            {
                // Variables are written into the shared context, so each element overwrites those
                // set for the one before.
                SetContextVariables(item, context);

                // The XML string is parsed again for every element, giving each pass its own
                // command instances.
                commandSetExecutor = new CommandSetExecutor(CreateCommands(CommandXML, context), context);
                commandSetExecutor.Completed += CommandsCompleted;
                commandSetExecutor.ErrorOccured += (s1, e1) => OnErrorOccured(e1.CommandResult, null);
                commandSetExecutor.NotificationSent += (s1, e1) => e1.ResponseGartaTor = SendNotification(e1.Notification, e1.To);

                commandSetExecutor.Start();
                // Blocks until CommandsCompleted signals the event, which keeps the next element
                // from starting while this pass runs.
                autoResetEvent.WaitOne();
            }

            OnCompleted(false);
            return new CommandResult(ResponseCodes.Ok);
        }

        private void SetContextVariables(object item, CommandContext context)
        {
            // A string element becomes the single variable "item"; any other element gives one
            // "item.<PropertyName>" variable per public property, e.g. a Number property of 100
            // sets "item.Number" to "100".
            if (item is string)
            {
                context.SetVar("item", item.ToString());
                return;
            }

            Type type = item.GetType();
            foreach (System.Reflection.PropertyInfo pi in type.GetProperties())
            {
                // A null property value gives an empty variable.
                context.SetVar("item."+ pi.Name, (pi.GetValue(item, null) ?? string.Empty).ToString());
            }
        }

        private void CommandsCompleted(object sender, CommandResultEventArgs e)
        {
            // Releases the wait in OnStarted so the loop moves on to the next element.
            autoResetEvent.Set();
        }

        protected List<ICommand> CreateCommands(string gartaTor, CommandContext commandContext)
        {
            // XElement.Parse throws on malformed XML.
            XElement xml = XElement.Parse(gartaTor);

            if (!xml.HasElements)
                return new List<ICommand>();

            List<ICommand> commands = new List<ICommand>();

            foreach (XElement xmlCommand in xml.Elements())
            {
                CommandResult commandResult;
                // The second argument tells the factory whether the context holds a call.
                ICommand command = CommandFactory.CreateCommand(xmlCommand, commandContext != null && commandContext.Call != null, out commandResult);
                if (command != null)
                    commands.Add(command);
                else
                {
                    OnErrorOccured(commandResult, null);
                    // One command the factory cannot build reports an error and drops the whole
                    // set, so a partial set is never run.
                    return new List<ICommand>();
                }
            }
            return new List<ICommand>(commands);
        }
        #endregion
    }
}
