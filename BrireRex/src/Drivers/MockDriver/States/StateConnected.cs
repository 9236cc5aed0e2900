/*
 * Simulates the connected phase of a mock SMS driver: entering it reports the driver as available,
 * and sending an envelope waits about two seconds, logs its PDUs and reports a status back to the
 * driver. Incoming messages are fabricated with a running counter and passed to the driver.
 * Disconnect hands control to the no-connection state by replacing the driver's current state.
 */
using System;
using System.Threading;
using VeltaBex.Message.SMS;
using PridaRa;
using BrireRex.Drivers.Common;
using BrireRex.Drivers.GsmModem;
using BrireRex.SmsProtocols.Gsm.Pdus;

namespace BrireRex.Drivers.MockDriver.States
{
    internal class StateConnected : MockStateBase
    {
        private readonly GsmOutPduProvider pduProvider = new GsmOutPduProvider(140);
        private Timer timer;
        /// <summary>
        /// Counts the generated incoming messages, so each fabricated sender and text is distinct.
        /// </summary>
        private int count;

        public StateConnected(DriverMockSlow driver) : base(driver)
        {
            Logger.Info("Enter to StateConnected.");
            driver.RaiseDriverAvailabilityChanged(true);
            stateString = StateConnected;
            timer = new System.Threading.Timer(GenerateIncomingSMS);
        }

        private void envelopeManager_EvelopeSendRequired(object sender, EnvelopeEventArgs e)
        {
            // Two one-second sleeps stand in for transmission time, so the handler blocks its
            // calling thread for about two seconds.
            for (int i = 0; i < 2; i++)
            {
                Logger.InfoFormat("Sending envelope {0} Elapsed time: {1}", e.Envelope.MessageId, i);
                Thread.Sleep(1000);
            }
            // The PDUs are built only to be logged; the status reported below depends on the
            // configuration alone.
            var pduList = pduProvider.GetEnvelopePdu(e.Envelope, CurrentConfig.DeliveryReportRequired, "");
            foreach(var pduitem in pduList)
            {
                Logger.Info(pduitem.ToString());
            }
            var packet = new MessagePacket(e.Envelope);
            // When a delivery report is expected, the message stays DriverSentWaitForDelivery and awaits the report.
            // Otherwise no further step exists, so it is DriverSentSuccessfully at once.
            if (CurrentConfig.DeliveryReportRequired)
                packet.Status = SmsProcessingStatus.DriverSentWaitForDelivery;
            else
                packet.Status = SmsProcessingStatus.DriverSentSuccessfully;
                
            Driver.OnUpdateEnvelopeStatusRequired(packet.Envelope.MessageId, packet.Envelope.ExtensionCreatedby, packet.Status);
        }

        private void GenerateIncomingSMS(Object state)
        {
            count++;
            var sms = new EnvelopeSMSText();
            // For example, the third call appends 3 to the fixed sender prefix and to the message
            // text.
            sms.Originator = "+3620555"+count;
            sms.MessageData = "This is an automatic generated sms message. Number of sms is " + count;
            sms.ReceivedTime = DateTime.Now;
            Logger.Info("Test incoming sms received with text : " + sms.MessageData);
            Driver.RaiseSmsMessageReceived(sms);
        }

        internal override void Disconnect()
        {

            ChangeState(new StateNoConnection(Driver));
        }

        internal override MessagePacket SubmitMsg(MessagePacket msgpacket)
        {
            return null;
        }

        protected override void ChangeState(DriverStateBase newState)
        {
            // Because of the as cast, the driver's current state becomes null if newState is not a
            // MockStateBase.
            Driver.CurrentState = newState as MockStateBase;
        }
    }
}
