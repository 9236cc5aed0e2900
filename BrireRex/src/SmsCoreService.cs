/*
 * Runs the SMS subsystem as a core service. Its constructor fetches the WCF service manager, the
 * SMS engine and the SMPP server service from the service locator, and it loads the engine's
 * driver configuration right away. Start registers the GUI WCF service, connects the enabled
 * drivers and starts the SMPP server. Stop stops the drivers, then the SMPP server, then
 * unregisters every GUI service recorded in serviceInfoGUIs. Restart only logs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using log4net;

using Ozeki.VoIP.PBX.Services;
using BrireRex.Log;

using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;

namespace BrireRex
{
    /// <summary>
    /// Implements the sms service (i.e. control another services)
    /// 
    /// </summary>
    [Export(typeof(ICoreService))]
    public class SmsCoreService : ICoreService
    {
        ILog logger;

        List<ServiceInfo> serviceInfoGUIs;

        IWCFServiceManager serviceManager;

        ISmsEngine engine;
        BrireRex.SmppServer.ISmppServerService smppServerService;

        public SmsCoreService()
        {
            logger = LogManager.GetLogger("SmsService");

            LogMessageSource.RegisterLogCodes();


            this.logger.LogWithCode(LogCodes.InfoServiceIntializing);

            serviceManager = ServiceLocator.GetService<IWCFServiceManager>();

            // The engine is later cast to NewSMSEngine, so this throws InvalidCastException if the
            // located ISmsEngine is of another type.
            engine = ServiceLocator.GetService<ISmsEngine>();

            ((NewSMSEngine)engine).LoadConfiguration();

            smppServerService = 
                ServiceLocator.GetService<BrireRex.SmppServer.ISmppServerService>();

            serviceInfoGUIs = new List<ServiceInfo>();

            this.logger.LogWithCode(LogCodes.InfoServiceIntialized);

        }

        private void RegisterGUIService()
        {
            try
            {
                ServiceInfo info = new ServiceInfo(typeof(GUI.SmsGUIService), typeof(GUI.ISmsGUIService), true);

                // The info is recorded before registration, so Stop still unregisters it even if
                // RegisterService throws.
                serviceInfoGUIs.Add(info);

                serviceManager.RegisterService(info);
            }
            catch (Exception e)
            {
                // A failed GUI registration is only logged, and Start continues with the engine
                // and the SMPP server.
                logger.LogWithCode(LogCodes.ErrorAtGUISericeRegistration, e.Message);
            }
        }

        public void Start()
        {
            this.logger.LogWithCode(LogCodes.InfoSmsServiceStarting);

            RegisterGUIService();

            ((NewSMSEngine)engine).Start();

            smppServerService.Start();
        }

        public void Restart()
        {
            this.logger.LogWithCode(LogCodes.InfoSmsServiceRestarting);
        }

        public void Stop()
        {
            this.logger.LogWithCode(LogCodes.InfoSmsServiceStopping);

            ((NewSMSEngine)engine).Stop();

            smppServerService.Stop();

            // The list is not cleared afterwards, so a later Start adds another entry next to the
            // earlier ones.
            foreach (var service in serviceInfoGUIs)
            {
                serviceManager.UnregisterService(service);
            }

            this.logger.LogWithCode(LogCodes.InfoSmsServiceStopped);
        }
    }
}
