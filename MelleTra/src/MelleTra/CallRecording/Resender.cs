/*
 * Uploads call recordings to FTP or a web server and keeps failed uploads in a store for retry.
 * Add makes a first attempt on a background task, and if that fails the item goes into
 * IResenderConfigStore. A one-minute timer then rescans the store and retries each item once its
 * backoff interval has passed. Each attempt raises the item's try count, and the item is deleted
 * once a retry succeeds or the count reaches the number of intervals. A shared lock guards the
 * store calls and the set of uploads in progress.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using log4net;
using Ozeki.VoIP.PBX.Session;
using GarmeNia;
using VeltaBex.Config.CallRecording;
using VeltaBex.Log;
using GarmeNia.ServiceLocator;
using Timer = System.Timers.Timer;

namespace MelleTra.CallRecording
{
    public class Resender
    {
        // This class contains all resend_object_configs which fails during the times set on the retry_time_intervals_in_hours
        // The stored resend_object_configs are checked every minute
        // On timer elapsed, we will try to upload the file
        // If the retry failed and is the last then the resend_object_config will be removed from the config and the resendconfig (this class will be out of scope) 
        // If it is a succesfull then the resend_object_config again deleted from the config
        // If it is an unsuccesfull, but not the last one, the try count will be incremented and the resend_object_config modifed at the right in resend_obj_config
        // The resend_object_config have to support inc(number_of_tries).

        private readonly object sync;

        private readonly Timer timer;
        /// <summary>
        /// Equals the number of intervals, so with the default list {1,2,4,8,16} an item gets at
        /// most five attempts.
        /// </summary>
        private readonly int max_try_count;
        /// <summary>
        /// Indexed by NumberOfTries in timer_Elapsed, so entry n is the wait in hours after the
        /// n-th attempt.
        /// </summary>
        private readonly List<int> retry_time_intervals_in_hours;
        
        private readonly IResenderConfigStore resenderConfigStore;
        private readonly ICallRecordingConfigStore callRecordingConfigStore;
        private readonly ILog logger;
        /// <summary>
        /// Holds items whose upload is running, so a timer tick that fires during a slow upload
        /// does not start a second upload of the same item.
        /// </summary>
        private readonly List<ResendObjectConfig> currentlyUploaded;

        public Resender(ILog logger)
            : this(new List<int> { 1, 2, 4, 8, 16 }, logger)
        {
        }

        public Resender(List<int> my_retry_time_intervals_in_hours, ILog logger)
        {
            currentlyUploaded = new List<ResendObjectConfig>();
            resenderConfigStore = ServiceLocator.GetService<IResenderConfigStore>();
            callRecordingConfigStore = ServiceLocator.GetService<ICallRecordingConfigStore>();
            
            this.logger = logger;

            // The caller's list is kept by reference, not copied.
            max_try_count = my_retry_time_intervals_in_hours.Count;
            retry_time_intervals_in_hours = my_retry_time_intervals_in_hours;

            sync = new object();

            // Enabled is set in the initializer, so the timer starts during construction; Elapsed
            // then runs on thread-pool threads every 60 seconds.
            timer = new Timer
                        {
                            AutoReset = true,
                            Interval = 60000, //one minute
                            Enabled = true
                        };

            timer.Elapsed += timer_Elapsed;
        }
             
        public void Add(string filename, string recorder_id, ResendType type, ISession call_details)
        {
            // A new item starts at zero tries with the current UTC time; it is stored only if this
            // first attempt fails.
            var rs_config = new ResendObjectConfig(filename, recorder_id, 0, DateTime.UtcNow, type, call_details);

            TryToUpload(rs_config, true);
        }

        private void Delete(string id)
        {
            lock (sync)
            {
                // Checking with Get first makes deleting an item that is already gone do nothing.
                if (resenderConfigStore.Get(id) != null)
                    resenderConfigStore.Remove(id);
            }
        }

        private void TryToUpload(ResendObjectConfig rs_config, bool first_attempt)
        {
            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        lock (sync)
                        {
                            // Membership is decided by ResendObjectConfig's equality.
                            if (currentlyUploaded.Contains(rs_config))
                                return;

                            currentlyUploaded.Add(rs_config);
                        }

                        bool success_upload = UploadFile(rs_config);

                        // A first attempt that succeeds was never stored, so nothing is deleted.
                        // With the default five intervals, the fifth attempt raises NumberOfTries
                        // to 5, and the item is deleted whether or not the upload worked.
                        if ((!first_attempt && success_upload) || rs_config.NumberOfTries >= max_try_count)
                            Delete(rs_config.ID);

                        if (success_upload)
                            return;

                        if (first_attempt)
                            Add(rs_config);
                        else
                            Modify(rs_config);
                    }
                    catch (Exception ex)
                    {
                        logger.LogWithCode(PBXLogCodes.CLRecExceptionThrown, ex.Message);
                    }
                    finally
                    {
                        lock (sync)
                        {
                            currentlyUploaded.Remove(rs_config);
                        }
                    }
                });
        }

        private void Modify(ResendObjectConfig rs_config)
        {
            lock (sync)
            {
                // Updates only items still in the store, so an item deleted as exhausted is not
                // written back.
                if (resenderConfigStore.Get(rs_config.ID) != null)
                    resenderConfigStore.Modify(rs_config);
            }
        }

        private bool UploadFile(ResendObjectConfig rs_config)
        {
            // The count goes up before the upload, so a retry that throws still counts as an
            // attempt.
            rs_config.IncNumAttempts();

            // Credentials are read from the current recorder config on every attempt, so config
            // changes made between retries take effect.
            var call_recording_config = callRecordingConfigStore.Get(rs_config.RecorderID);

            switch (rs_config.Type)
            {
                case ResendType.FTP:

                    FTP ftp = call_recording_config.UseFTPAuthentication
                                ? new FTP(call_recording_config.FTPServer, call_recording_config.FTPUsername, call_recording_config.FTPPassword, logger)
                                : new FTP(call_recording_config.FTPServer, logger);

                    return ftp.UploadFile(rs_config.ID, null, true, false);

                case ResendType.WebServer:

                    WebServerUploader web = call_recording_config.UseWebserverAuthentication
                                ? new WebServerUploader(call_recording_config.WebserverAddress, call_recording_config.WebserverUsername, call_recording_config.WebserverPassword, logger)
                                : new WebServerUploader(call_recording_config.WebserverAddress, logger);

                    return web.UploadFile(rs_config);

                default:
                    // The exception is caught in TryToUpload and logged, and the item is not
                    // deleted.
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void Add(ResendObjectConfig rs_config)
        {
            lock (sync)
            {
                try
                {
                    // If the store rejects the item, the error is logged and the item is dropped
                    // without further retries.
                    resenderConfigStore.Add(rs_config);
                }
                catch (Exception ex)
                {
                    logger.LogWithCode(PBXLogCodes.CLRecCannotAddResendObj, ex.Message);
                }
            }
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            foreach (var rs_conf in resenderConfigStore.GetAll())
            {
                var lastTry = rs_conf.LastTry;
                // Example: after one failed attempt NumberOfTries is 1, so the next try is due two
                // hours after LastTry with the default list.
                DateTime nextTryTime = lastTry.ToUniversalTime().AddHours(retry_time_intervals_in_hours[rs_conf.NumberOfTries]);

                // Items that are due go to TryToUpload without waiting for it, and each runs on
                // its own task.
                if (DateTime.Compare(DateTime.UtcNow, nextTryTime) >= 0)
                    TryToUpload(rs_conf, false);
            }
        }
    }
}
