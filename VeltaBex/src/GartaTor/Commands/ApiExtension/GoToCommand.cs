/*
 * Sends a GoToNotification to Url, parses the returned GartaTor and runs those commands on the
 * same context this command was given. Their completion, errors and outgoing notifications are
 * routed through this command: completion ends it, errors are reported with no error URL, and
 * notification responses are passed back to the nested commands. OnStarted returns Ok as soon as
 * the command set has started, so the command's own end comes later from the executor.
 */
using System.Collections.Generic;
using VeltaBex.GartaTor.Notifications;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    /// <summary>
    /// Fetches GartaTor from Url and runs it on the current context, completing when that command set
    /// completes.
    /// </summary>
    public class GoToCommand : AbstractCommand
    {
        #region Properties

        [HttpParam("URL to request for GartaTor content.", "http://yourapp.com/", true, true)]
        public string Url { get; set; }

        public override string Name
        {
            get { return "GoTo"; }
        }

        public override string Description
        {
            get { return "Requests the specified URLs and executes the GartaTor commands received from the URL."; }
        }

        public override bool RequestSupported
        {
            get { return false; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return false; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>(); }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        #endregion

        public override CommandResult OnStarted(CommandContext context)
        {
            // A null context is rejected before any request is made.
            if (context == null)
            {
                return new CommandResult(ResponseCodes.InappropriateCommand, new[] { Name });
            }

            // The inner context is the caller's own context, so the fetched commands act on the
            // same call.
            InnerCommandContext = context;

            var notification = new GoToNotification();
            // The request is made synchronously; its response body is the GartaTor to run.
            string responseGartator = SendNotification(notification, Url);
            
            List<ICommand> commands = ParseGartaTor(responseGartator);
            // Null from parsing means the response held no usable GartaTor.
            if (commands == null)
            {
                // Unlike the other validation errors, the arguments here are a message and the
                // command name rather than a parameter name.
                return new CommandResult(ResponseCodes.InvalidParameter, new object[]{ "URL did not contain GARTATOR", "GoTo"});
            }

            _commandSetExecutor = new CommandSetExecutor(commands, context);
            _commandSetExecutor.Completed += (s1, e1) => OnCompleted(false);
            // Errors are passed on with a null error URL.
            _commandSetExecutor.ErrorOccured += (s1, e1) => OnErrorOccured(e1.CommandResult, null);
            _commandSetExecutor.NotificationSent += (s1, e1) =>
            {
                // Notifications raised by the fetched commands are forwarded, and the GartaTor
                // response is handed back to them.
                e1.ResponseGartaTor = SendNotification(e1.Notification, e1.To);
            };
            _commandSetExecutor.Start();

            return new CommandResult(ResponseCodes.Ok);
        }

        private CommandSetExecutor _commandSetExecutor;
    }
}
