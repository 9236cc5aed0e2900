/*
 * Turns an outgoing email message into a record that can be stored and sent again later. The
 * constructor that takes a user name and an EmailMessage copies the sender, recipient, subject,
 * body, HTML flag, hop count, message ID and source extension. It also turns each attachment into
 * a file path and name pair, and copies the Reply-To and Cc header entries into plain string
 * lists. Each record gets a new GUID as its key. Assigning CountOfAttempt recalculates
 * NextAttempt, so callers control retry timing by setting the attempt count.
 */
using System;
using System.Collections.Generic;
using GarmeNia.Settings.Attributes;
using VeltaBex.Message.Email;
using VeltaBex.Message.Email.Headers;
using Ozeki.VoIP;

namespace CyriVel.Config
{
    /// <summary>
    /// Pairs the file path of one attachment with its display name, so a resend record can point to
    /// the file on disk.
    /// </summary>
    [ConfigClass(AllField = true)]
    public class KeyValueHelperForEmailResendConfig
    {
        public string FilePath{get;set;}
        public string Name { get; set; }
        public KeyValueHelperForEmailResendConfig()
        {
        }
        public KeyValueHelperForEmailResendConfig(string filePath, string name)
        {
            this.FilePath = filePath;
            this.Name = name;
        }
    }
	
    [ConfigClass(AllField = true)]
	public class EmailReSendConfig : EventArgs
    {
        /// <summary>
        /// Retry delays in minutes, indexed by attempt count; the first entry of 0 makes the first
        /// attempt due at once.
        /// </summary>
        private readonly int[] intervals = { 0, 1, 5, 10, 50, 100 };
        private int countOfAttempt;
        public string UserName { get; private set; }
        public string EmailGuid { get; private set; }
        public string From { get; private set; }
        public string To { get; private set; }
        public string Subject { get; private set; }
        public string Content { get; private set; }
        public DateTime NextAttempt { get; private set; }

        public int CountOfAttempt
        {
            get { return countOfAttempt; }
            set
            {
                countOfAttempt = value;
                // The limit is intervals.Length + 120 = 126. Counts 0 to 5 read the table, so
                // count 3 gives now plus 10 minutes. Counts 6 to 125 give now plus 60 minutes.
                // From 126 on, NextAttempt is no longer changed and keeps its last value.
                if (countOfAttempt < intervals.Length + 120)
                {
                    NextAttempt = DateTime.Now.Add(countOfAttempt < intervals.Length ? new TimeSpan(0, 0, intervals[countOfAttempt], 0) : new TimeSpan(0, 0, 60, 0));
                }
            }
        }
        public bool IsBodyHtml { get; private set; }
        public List<KeyValueHelperForEmailResendConfig> Attachments { get; set; }
        public List<String> ReplyToList { get; private set; }
        public List<String> CcToList { get; private set; }
        public int HopCount { get; private set; }
        public string EmailInstanceGuid { get; private set; }
        public IExtensionBase OwnerExtension { get; private set; }

        /// <summary>
        /// Sets CountOfAttempt through its setter, not the field, so NextAttempt also gets a value
        /// (now plus 0 minutes). ReplyToList and CcToList stay null on this path.
        /// </summary>
        public EmailReSendConfig()
        {
            this.Attachments = new List<KeyValueHelperForEmailResendConfig>();
            this.CountOfAttempt = 0;
            this.EmailGuid = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so Attachments exists, the GUID is set and
        /// NextAttempt is already due before the message fields are copied.
        /// </summary>
        public EmailReSendConfig(string userName, EmailMessage emailMessage)
            :this()
        {
            this.UserName = userName;
            this.From = emailMessage.Sender;
            this.To = emailMessage.Recipient;
            this.Subject = emailMessage.Subject;
            this.Content = emailMessage.Content;
            this.IsBodyHtml = emailMessage.IsBodyHtml;
            this.HopCount = emailMessage.HopCount;
            this.EmailInstanceGuid = emailMessage.ID;
            this.OwnerExtension = emailMessage.Source;

            var attachments = emailMessage.AttachmentsWithFilePaths;
            foreach (AttachmentWithFilePath attachment in attachments)
                this.Attachments.Add(new KeyValueHelperForEmailResendConfig(attachment.Filepath, attachment.Attachment.Name));

            // The list is created even when the message has no Reply-To header, so records built
            // here never have a null ReplyToList.
            ReplyToList = new List<String>();
            ReplyToHeaderList replyTo = emailMessage.GetHeader<ReplyToHeaderList>();
            if (replyTo != null)
                foreach (String entry in replyTo.ReplyToList)
                    ReplyToList.Add(entry);

            // Same as Reply-To: with no Cc header, CcToList is empty rather than null.
            CcToList = new List<String>();
            CcHeaderList cc = emailMessage.GetHeader<CcHeaderList>();
            if (cc != null)
                foreach (String entry in cc.CcToList)
                    CcToList.Add(entry);


        }
    }
}
