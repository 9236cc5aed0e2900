/*
 * Keeps persisted records of sent envelopes that are waiting for SMSC delivery reports, and
 * matches incoming reports against them through DeliveryReportRegistryDao. A record is stored with
 * its callback id as a reference. MatchReceivedDeliveryReport finds the record by that id, and
 * ProcessFoundedDelivery then records the status and either deletes the finished record or saves
 * it again. Finished outcomes are raised through EnvelopeUpdated, which Driverbase turns into
 * delivered or undelivered message events, while an hourly timer purges outdated records.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using log4net;
using BrireRex;
using BrireRex.Drivers;
using BrireRex.Log;
using VeltaBex.Message.SMS;
using VeltaBex.MessageQueue;
using GarmeNia;
using GarmeNia.DAO;
using GarmeNia.ServiceLocator;
using Timer = System.Timers.Timer;

namespace BrireRex.Drivers.Common
{
    /// <summary>
    /// Exported for composition as IDeliveryReportRegistry; Driverbase obtains it through the
    /// service locator and subscribes to EnvelopeUpdated.
    /// </summary>
    [Export (typeof (IDeliveryReportRegistry))]
    internal class DeliveryReportRegistry : IDeliveryReportRegistry
    {
        private DeliveryReportRegistryDao registryDao;
        private Timer outdateTimer;
        private ILog logger;

        public event EventHandler<DeliveryUpdateEventArgs> EnvelopeUpdated;

        public DeliveryReportRegistry()
        {
            this.registryDao = new DeliveryReportRegistryDao ();
            this.logger = LogManager.GetLogger ("MessageQueueManager.DeliveryReportRegistry");
            // 1000*60*60 ms is one hour, and Timer repeats by default, so
            // DeleteOutdatedRegistryItems runs every hour on a thread-pool thread.
            this.outdateTimer = new Timer (1000*60*60);
            this.outdateTimer.Elapsed += (sender, args) => registryDao.DeleteOutdatedRegistryItems();
            this.outdateTimer.Start ();
        }

        /// <summary>
        /// Returns false both when no record exists and when the DAO throws; the exception is only
        /// logged, and reg is null in both cases.
        /// </summary>
        public bool GetOutEnvelope (string envelopeId, out DeliveryReportRegistryItem reg)
        {
            try {
                reg = this.registryDao.GetRegistryItem (envelopeId);
            } catch (Exception  e) {
                ErrorOccured ("GetOutEnvelope", e.Message);
                reg = null;
            }

            return reg != null;
        }

        /// <summary>
        /// Persists the item as it stands; a DAO failure is logged and reported as false rather
        /// than thrown.
        /// </summary>
        public bool AddEnvelope (string messageId, DeliveryReportRegistryItem reg)
        {
            try {
                registryDao.SetRegistryItem (reg);
            } catch (Exception ex) {
                ErrorOccured ("AddEnvelope", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pops the record, so a second call for the same id returns false; DAO exceptions are not
        /// caught here.
        /// </summary>
        public bool TryRemove (string envelopeId, out DeliveryReportRegistryItem reg)
        {
            reg = registryDao.PopRegistryItem (envelopeId);
            return reg != null;
        }

        /// <summary>
        /// The callback id must be added to the item before it is persisted, otherwise the later
        /// lookups by callback id cannot find it.
        /// </summary>
        public bool RegisterForDeliveryPending (string callbackId, DeliveryReportRegistryItem reg)
        {
            reg.AddReferenceId (callbackId);
            return AddEnvelope (callbackId, reg);
        }

        public bool TryRemoveFromDeliveryPending (string callbackId, out DeliveryReportRegistryItem reg)
        {
            reg = registryDao.PopRegisterItemByCallbackId (callbackId);
            return reg != null;
        }


        public void MatchReceivedDeliveryReport (EnvelopeDeliveryReport deliveryReport)
        {
            // If we match it with the deliveryReport.CallbackId as string, this check is actually not necessary
            // at this moment we always get hex values, so it's quite useless, but well... 
            DeliveryReportRegistryItem registryItem = registryDao.GetRegistryItemFromCallbackId (deliveryReport.CallbackId.ToLower ());
            Int32 hexValue;
            // Fallback when the lowercase id finds nothing: a decimal id is rewritten as lowercase
            // hex, e.g. "255" is looked up as "ff"; ids that do not parse as Int32 get no second
            // try.
            if (registryItem == null && Int32.TryParse (deliveryReport.CallbackId, out hexValue)) {
                registryItem = registryDao.GetRegistryItemFromCallbackId (hexValue.ToString ("x"));
            }
            
            // If a proper registry item was found
            if (registryItem != null) {
                ProcessFoundedDelivery (registryItem, deliveryReport);
            } else {
                ILogEx.LogWithCode (this.logger, LogCodes.InfoDriverDeliveryReportNotFindMatch, deliveryReport.CallbackId, deliveryReport.ToString ());
            }
        }

        private void ProcessFoundedDelivery (DeliveryReportRegistryItem envelopehelper, EnvelopeDeliveryReport deliveryReport)
        {
            // Buffered, Undeliverable and Scheduled are interim: the record stays pending, and
            // envelopehelper keeps the item found by the lookup.
            if (deliveryReport.StatusCode == DeliveryStatus.Buffered ||
                deliveryReport.StatusCode == DeliveryStatus.Undeliverable ||
                deliveryReport.StatusCode == DeliveryStatus.Scheduled) {
                ILogEx.LogWithCode (this.logger, LogCodes.InfoDriverDeliveryReportMacthPendingStatus, deliveryReport.StatusCode);
            } else {
                if (deliveryReport.StatusCode == DeliveryStatus.Rejected) {
                    ILogEx.LogWithCode (this.logger, LogCodes.InfoDriverDeliveryReportMacthFinalStatusRejected, deliveryReport.CallbackId, envelopehelper.MessageId);
                    Int32 hexValue;
                    // Same decimal-to-hex retry as in MatchReceivedDeliveryReport; envelopehelper
                    // is replaced by the popped item, which is null when neither id matches.
                    if (!TryRemoveFromDeliveryPending(deliveryReport.CallbackId, out envelopehelper) &&
                        Int32.TryParse(deliveryReport.CallbackId, out hexValue)) {
                        TryRemoveFromDeliveryPending(hexValue.ToString ("x"), out envelopehelper);
                    }
                    // A rejection raises Undelivered at once, before the status is recorded below.
                    OnEnvelopeUpdated (new DeliveryUpdateEventArgs (envelopehelper.MessageId, envelopehelper.Owner, Envelope.States.Undelivered));
                } else {
                  
                    ILogEx.LogWithCode (this.logger, LogCodes.InfoDriverDeliveryReportMacthFinalStatus, deliveryReport.CallbackId, envelopehelper.MessageId);

                    // We need to remove this registry item from deliveryPendingRegistry
                    Int32 hexValue;
                    if (!TryRemoveFromDeliveryPending(deliveryReport.CallbackId, out envelopehelper) &&
                        Int32.TryParse(deliveryReport.CallbackId, out hexValue)) {
                        TryRemoveFromDeliveryPending(hexValue.ToString("x"), out envelopehelper);
                    }
                }
            }

            // We add the report status to the envelopehelper. 
            if (envelopehelper != null) {
               
                // Runs for interim and final statuses alike; for final ones it acts on the popped
                // item, not the one the lookup returned.
                envelopehelper.AddReceivedDeliveryStatus (deliveryReport.StatusCode);
                bool delivered;
                // Returns true once the item considers delivery finished; delivered then picks
                // Delivered, otherwise TimedOut is reported.
                if (envelopehelper.EnvelopeIsDelivered (out delivered)) {
                    var state = delivered ? Envelope.States.Delivered : Envelope.States.TimedOut;
                    OnEnvelopeUpdated (new DeliveryUpdateEventArgs (envelopehelper.MessageId, envelopehelper.Owner, state));
                    // A finished item is not kept, so a reused SMSC id cannot match it again.
                    this.registryDao.Delete (envelopehelper);
                } else {
                    // We have to save the changes, because we'll need to look for this later to, to know the delivery status (that is probably not yet empty)'
                    this.registryDao.Save (envelopehelper);
                }
            }
        }


        private void ErrorOccured (string method, string errorMessage)
        {
            this.logger.ErrorFormat ("An error occured while executing method {0}: {1}", method, errorMessage);
        }

        private void OnEnvelopeUpdated (DeliveryUpdateEventArgs e)
        {
            // Copying the delegate first means that a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            EventHandler<DeliveryUpdateEventArgs> handler = EnvelopeUpdated;
            if (handler != null) {
                handler (this, e);
            }
        }
    }

    /// <summary>
    /// Carries the message id, owner and final state of a finished envelope; properties are set
    /// only by the constructor.
    /// </summary>
    internal class DeliveryUpdateEventArgs : EventArgs
    {
        public string MessageId { get; private set; }

        public string Owner { get; private set; }

        public Envelope.States State { get; private set; }

        public DeliveryUpdateEventArgs(string messageId, string owner, Envelope.States state)
        {
            this.MessageId = messageId;
            this.Owner = owner;
            this.State = state;
        }
    }
}
