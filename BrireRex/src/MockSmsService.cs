/*
 * Wraps a MockEngine as a core service: the engine is created in the constructor, and Start and
 * Stop log around the matching engine calls.
 */
using GarmeNia;
using BrireRex.Drivers.GsmModem;
using BrireRex.SmsProtocols.Gsm.Pdus;
using log4net;


namespace BrireRex
{
    public class MockSmsService : ICoreService
    {
        


       
        private ILog logger;


        private MockEngine smsEngine;

        public MockSmsService()

        {
            // The logger is named after the service, so all its lines appear under that name.
            logger = LogManager.GetLogger("MockSmsService");
            logger.Info("MockSmsService service initializing...");

             smsEngine = new MockEngine();
        
            logger.Info("MockSmsService service initialized.");
        }

        #region IService Members

        public void Start()
        {
            logger.Info("MockSmsService service starting...");
            smsEngine.Start();
            logger.Info("MockSmsService service started.");
        }

        public void Stop()
        {
            logger.Info("MockSmsService service stopping...");

           
            smsEngine.Stop();

            logger.Info("MockSmsService service stopped.");
        }

        #endregion
    }
}
