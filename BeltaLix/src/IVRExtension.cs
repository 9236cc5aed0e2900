/*
 * One running extension per config. It checks the script's syntax on creation and on every Modify,
 * and keeps the result in IsValidGartaTor. Each accepted incoming call gets its own
 * IVRCallHandler, which is held in a concurrent list until it reports Completed.
 */
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex.Config.GartatorExtension;
using VeltaBex.GartaTor;
using System;
using GarmeNia.Concurrent;

namespace BeltaLix
{
    public class IVRExtension : IExtension
    {
        private log4net.ILog logger;
        /// <summary>
        /// Holds a reference to each active handler while its call is in progress. Handlers remove
        /// themselves through CallHandlerCompleted.
        /// </summary>
        private ConcurrentList<IVRCallHandler> _callHandlers;
        private GartaTorExtensionConfig _config;

        public IVRExtension(GartaTorExtensionConfig config)
        {
            _callHandlers = new ConcurrentList<IVRCallHandler>();

            ExtensionID = config.ID;
            // Uses the same name the provider's GetLoggerName builds for this ID.
            logger = log4net.LogManager.GetLogger("Extension.IvrExtension." + ExtensionID);

            Modify(config);
        }

        public bool IsValidGartaTor { get; private set; }

        public void OnMessageReceived(Message message)
        {
        }

        public string ExtensionID { get; private set; }

        public void Modify(GartaTorExtensionConfig config)
        {
            _config = config;

            // The engine has no call context here; it is used only to check the syntax.
            var engine = new GartaTorEngine(null);
            var result = engine.IsValidSyntax(config.IncomingGartaTor, true);
            if (result.Code != (int)ResponseCodes.Ok)
            {
                logger.WarnFormat("Invalid Gartator syntax: {0}, {1}", result.Code, result.Message);
                IsValidGartaTor = false;
            }
            else IsValidGartaTor = true;
        }

        private void CallHandlerCompleted(object sender, EventArgs e)
        {
            _callHandlers.TryRemove((IVRCallHandler)sender);
        }

        #region IExtension members

        public string Type { get { return "IvrExtension"; } }

        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            // While the stored script fails the syntax check, every incoming call is rejected.
            if (!IsValidGartaTor)
            {
                call.Reject();
                return;
            }

            // The handler captures the script as it is now, so a later Modify affects only calls
            // that arrive afterwards.
            var handler = new IVRCallHandler(call, _config.IncomingGartaTor, logger);
            _callHandlers.Add(handler);
            // Completed is attached before Start, so no state change can finish the handler before
            // its removal is wired up.
            handler.Completed += CallHandlerCompleted;
            handler.Start();
        }

        #endregion
    }
}
