/*
 * Starts a server-side call to the Callee number on behalf of the system extension and hands it to
 * a CallSetupCallHandler, which drives the rest of the setup. OnStarted checks that Callee and
 * Caller are both given, asks the call factory for the call and starts the handler. It returns Ok
 * once the call is handed off, or CallSetupFailed if no call could be created. Each handler stays
 * in a concurrent list until it raises Completed, when it is removed and the command completes.
 */
using VeltaBex.GartaTor.Commands.ApiExtension;
using GarmeNia.ServiceLocator;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.SIP;
using GarmeNia;
using GarmeNia.Concurrent;

namespace VeltaBex.GartaTor.Commands.ThirdParty
{
    public class CallSetupCommand : AbstractCommand
    {
        [HttpParam("Phone number of the callee.", "100", true, true)]
        public string Callee { get; set; }

        [HttpParam("Phone number of the caller, which will be displayed on the called side.", "1000", true, false)]
        public string Caller { get; set; }

        [HttpParam("This URL will be requested if any errors occur during the call.", "http://yourapp.com/error.php", false, false)]
        public string ErrorUrl { get; set; }

        /// <summary>
        /// Holds the running handlers, so each stays referenced from the command until its
        /// Completed event removes it.
        /// </summary>
        private ConcurrentList<CallSetupCallHandler> handlers = new ConcurrentList<CallSetupCallHandler>();

        private IExtensionContainer _extensionContainer;
        private IPBXCallFactory _callFactory;
        private ICallManager _callManager;

        private SIPAddress _caller;
        private SIPAddress _callee;
        private IPBXCall _call;

        public CallSetupCommand()
        {
            _extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
            _callFactory = ServiceLocator.GetService<IPBXCallFactory>();
            _callManager = ServiceLocator.GetService<ICallManager>();
        }
        
        public override string Name
        {
            get { return "CallSetup"; }
        }

        public override string Description
        {
            get { return "Setup a call between two given telephone numbers"; }
        }

        public override bool RequestSupported
        {
            get { return true; }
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
            get { return new List<ResponseCodes> { ResponseCodes.CallSetupFailed }; }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ThirdPartyCallControl; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            // Callee is checked first, so a request missing both numbers reports "callee".
            if (string.IsNullOrEmpty(Callee))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "callee", Name);
            }
            if (string.IsNullOrEmpty(Caller))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "caller", Name);
            }

            SystemExtension ext = SystemExtension.Instance;
            // The call is created from SystemExtension.Instance toward Callee. Caller is not
            // passed here, but the handler receives this command and can read its properties.
            _call = _callFactory.CreateServerCall(ext, Callee);
            if (_call == null)
            {
                return new CommandResult(ResponseCodes.CallSetupFailed);
            }
            // The handler also gets the call manager and this command. Completed is subscribed and
            // the handler stored before Handle runs, so a completion raised during Handle still
            // removes it.
            CallSetupCallHandler handler = new CallSetupCallHandler(_call, _callManager, this);
            handler.Completed += CallHandlerOnCompleted;
            handlers.Add(handler);
            handler.Handle();
            return new CommandResult(ResponseCodes.Ok);
        }

        /// <summary>
        /// Completion of any handler ends the whole command through OnCompleted, after that handler
        /// is dropped from the list.
        /// </summary>
        private void CallHandlerOnCompleted(object sender, System.EventArgs eventArgs)
        {
            handlers.TryRemove((CallSetupCallHandler) sender);
            this.OnCompleted();
        }
    }
}
