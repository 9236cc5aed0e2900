using System;
using System.Runtime.Serialization;
using GarmeNia.Settings.Attributes;
using Ozeki.VoIP.PBX.Session;

namespace VeltaBex.Config.CallRecording
{
    /// <summary>
    /// Communication object for email send requests or when uploading (webdav, ftp) a call recording fails and needs to be retried later
    /// </summary>
    [DataContract]
    [ConfigClass]
    public class ResendObjectConfig : EventArgs //I18NOK:EVENT
    {
        /// <summary>
        /// The email/file id
        /// </summary>
        [DataMember]
        public string ID { get; private set; }

        /// <summary>
        /// Email send/upload failed on this email/recordingpath
        /// </summary>
        [DataMember]
        public string RecorderID { get; private set; }

        /// <summary>
        /// How many times did we try in vain
        /// </summary>
        [DataMember]
        public int NumberOfTries { get; private set; }

        /// <summary>
        /// When we retried
        /// </summary>
        [DataMember]
        public DateTime LastTry { get; private set; }

        /// <summary>
        /// What is this object about (email send or upload failed)
        /// </summary>
        [DataMember]
        public ResendType Type { get; private set; }


        #region Session Information
        /// <summary>
        /// Gets the id of the session.
        /// </summary>
        /// <value>
        /// The id of the session.
        /// </value>
        [DataMember]
        public string SessionID { get; private set; }

        /// <summary>
        /// Gets the called number.
        /// </summary>
        /// <value>
        /// The called number.
        /// </value>
        [DataMember]
        public string DialedNumber { get; private set; }

        /// <summary>
        /// Gets the caller number.
        /// </summary>
        /// <value>
        /// The caller number.
        /// </value>
        [DataMember]
        public string Caller { get; private set; }


        /// <summary>
        /// Gets the duration in seconds.
        /// </summary>
        /// <value>
        /// The duration in seconds.
        /// </value>
        [DataMember]
        public int DurationInSeconds { get; private set; }

        /// <summary>
        /// Gets the start time.
        /// </summary>
        /// <value>
        /// The start time.
        /// </value>
        [DataMember]
        public DateTime StartTime { get; private set; }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="ResendObjectConfig"/> class.
        /// </summary>
        public ResendObjectConfig()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ResendObjectConfig"/> class.
        /// </summary>
        /// <param name="filename">The id of this instance.</param>
        /// <param name="recorder_id">The recorder where the send was attempted</param>
        /// <param name="number_of_tries">Number of times the send failed</param>
        /// <param name="last_try">When was the last send attempt (UTC)</param>
        /// <param name="type">The type.</param>
        /// <param name="session">The session.</param>
        public ResendObjectConfig(string filename, string recorder_id, int number_of_tries, DateTime last_try, ResendType type,ISession session)
        {
            // The file or email identifier serves as this record's ID.
            ID = filename;
            RecorderID = recorder_id;
            NumberOfTries = number_of_tries;
            LastTry = last_try;
            Type = type;

            // Without a session only the retry fields are filled, and the call details keep their
            // defaults.
            if(session == null)
                return;
            
            // Each caller/callee part is set only when its info object is present; otherwise that
            // field stays null.
            SessionID = session.SessionID;
            // The dialed number is read from CallerInfo, so CallerInfo is the object checked.
            if (session.CallerInfo != null)
                DialedNumber = session.CallerInfo.DialInfo.Dialed;
            if (session.CallerInfo != null)
                Caller = session.CallerInfo.DialInfo.CallerID;
            // Rounds to whole seconds, so 12.5 s of talk time gives 12 (banker's rounding) and
            // 13.5 s gives 14.
            DurationInSeconds = Convert.ToInt32(session.TalkDuration.TotalSeconds);
            StartTime = session.StartTime;
        }

        /// <summary>
        /// Inc the number of failed sends
        /// </summary>
        public void IncNumAttempts()
        {
            // Each failed retry raises the count and stamps the attempt time in UTC, matching the
            // UTC last_try taken by the constructor.
            NumberOfTries++;

            LastTry = DateTime.UtcNow;
        }
    }
}
