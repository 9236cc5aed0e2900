#region Using Directives

using System.Collections.Generic;
using VeltaBex.GartaTor.Commands.ApiExtension;

#endregion

namespace VeltaBex.GartaTor.Commands
{
    /// <summary>
    /// Acknowledges a routing instruction: OnStarted completes the command and returns Ok, and the
    /// flags declare response support but not request support.
    /// </summary>
    [GartaTorCommand]
    public class RouteCommand : AbstractCommand
    {
        #region Properties

        [HttpParam("Extension to route the call to", "100", false, true)]
        public string Destination { get; set; }

        /// <summary>
        /// The only non-string parameter in this command; its example value is 30.
        /// </summary>
        [HttpParam("For how many seconds calling the destination.", "30")]
        public int RingTime { get; set; }

        [HttpParam]
        public string DialedNumber { get; set; }

        [HttpParam]
        public string CallerId { get; set; }

        #endregion 

        #region AbstractCommand implementations

        public override string Name
        {
            get { return "Route"; }
        }

        public override string Description
        {
            get { return "Routes a call in response to call interception notification."; }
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
            get { return CommandCategory.Routing; }
        }

        /// <summary>
        /// Routes the call.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        public override CommandResult OnStarted(CommandContext context)
        {
            OnCompleted(false);
             

            return new CommandResult(ResponseCodes.Ok);
        }
        #endregion
    }
}
