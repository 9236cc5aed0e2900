/*
 * Runs GSM modem auto-detection per pending driver id and lets callers poll for its outcome. A
 * detection sits in detectors while it runs. Its completion event moves it into
 * finishedDetections, while a stop request simply drops it. GetGsmModemDetectionResult checks the
 * running set first, then the finished set, and reports Canceled for an id found in neither.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using log4net;
using GarmeNia.Util;
using PridaRa;
using PridaRa.Config;
using BrireRex.Drivers.GsmModem;
using BrireRex.Drivers.GsmModem.Detection;

namespace BrireRex
{
    public class GsmModemDetecionManager
    {
        private ConcurrentDictionary<string, GsmModemDetector> detectors;
        private ConcurrentDictionary<string, GsmModemDetector> finishedDetections;

        private object locker;
        public GsmModemDetecionManager()
        {
            this.detectors = new ConcurrentDictionary<string, GsmModemDetector>();
            this.finishedDetections = new ConcurrentDictionary<string, GsmModemDetector>();
            locker = new object();
        }

        public bool AutodetectGsmModemStart(string pendingDriverId, string port)
        {
            // Only one running detection per id is allowed. A second start returns false and
            // leaves the first untouched.
            if (this.detectors.ContainsKey(pendingDriverId)) return false;

            ILog logger = LogManager.GetLogger("OutsideLine.SmsDrivers." + pendingDriverId);
            var gsmdetector = new GsmModemDetector(new SerialPortCommunicator(logger), logger, pendingDriverId);
            this.detectors.TryAdd(pendingDriverId, gsmdetector);
            // Subscribing before AutodetectModem starts means a completion raised during that call
            // is still handled.
            gsmdetector.AutodetectionCompleted += gsmdetector_AutodetectionCompleted;
            gsmdetector.AutodetectModem(port);

            return true;
        }
        public void AutodetectGsmModemStop(string pendingDriverId)
        {
            GsmModemDetector gsmdetector;
            if (this.detectors.TryGetValue(pendingDriverId, out gsmdetector))
            {
                // A stopped detection is not moved to finishedDetections, and this class never
                // removes entries there. Later polls report Canceled unless an earlier finished
                // result for the id is still stored.
                gsmdetector.StopAutoDetect();
                gsmdetector.AutodetectionCompleted -= gsmdetector_AutodetectionCompleted;
                this.detectors.TryRemove(pendingDriverId, out gsmdetector);
            }
        }
        private void gsmdetector_AutodetectionCompleted(object sender, GenericEventArgs<SerialPortSettings> e)
        {
            GsmModemDetector gsmdetector = (GsmModemDetector)sender;
            gsmdetector.AutodetectionCompleted -= gsmdetector_AutodetectionCompleted;
            // A newer finished result replaces an earlier one for the same id.
            this.finishedDetections[gsmdetector.Owner] = gsmdetector;
            // Storing the finished result before removing the running entry means a concurrent
            // poll sees either Processing or the finished result, never the Canceled fallback.
            this.detectors.TryRemove(gsmdetector.Owner, out gsmdetector);
        }

        public GsmModemAutodetectionResult GetGsmModemDetectionResult(string pendingDriverId)
        {
            GsmModemDetector gsmdetector;
            if (this.detectors.TryGetValue(pendingDriverId, out gsmdetector))
            {
                return new GsmModemAutodetectionResult(GsmModemAutodetectionResult.DetectState.Processing, null, gsmdetector.GetDetectionLog().ToArray(), "");
            }
            if (this.finishedDetections.TryGetValue(pendingDriverId, out gsmdetector))
            {
                // A null FoundedSettings marks a detection that ended without a modem, reported as
                // CompletedNotFound with only its log. Otherwise the settings and FoundedSmsC are
                // returned.
                if (gsmdetector.FoundedSettings == null)
                    return new GsmModemAutodetectionResult(GsmModemAutodetectionResult.DetectState.CompletedNotFound, null, gsmdetector.GetDetectionLog().ToArray(), "");
                else
                    return new GsmModemAutodetectionResult(GsmModemAutodetectionResult.DetectState.Completed, gsmdetector.FoundedSettings, gsmdetector.GetDetectionLog().ToArray(), gsmdetector.FoundedSmsC);
            }

            return new GsmModemAutodetectionResult(GsmModemAutodetectionResult.DetectState.Canceled, null, new[] { "Detecion end." }, "");
        }
    }
}
