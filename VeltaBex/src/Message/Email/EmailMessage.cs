using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using Ozeki.VoIP;

namespace VeltaBex.Message.Email
{
    /// <summary>
    /// PBX message carrying an e-mail: subject, HTML flag and attachments (kept in memory, at most
    /// 25 MB together). MessageType is "Email".
    /// </summary>
    public class EmailMessage : Ozeki.VoIP.Message, IDisposable
    {
        private const long MaxAttachmentsSize = 25 * 1024 * 1024;

        public EmailMessage(string id, IExtensionBase source, string sender, string recipient, string content, string subject,
            int hopCount = 10, bool isBodyHtml = false, List<IMessageHeader> headers = null)
            : base(id, source, sender, recipient, content, isBodyHtml ? "text/html" : "text/plain", hopCount)
        {
            Subject = subject;
            IsBodyHtml = isBodyHtml;
            AttachmentsWithFilePaths = new List<AttachmentWithFilePath>();
            MessageType = "Email";
            if (headers != null)
                foreach (var header in headers)
                    AddHeader(header);
        }

        public EmailMessage(IExtensionBase source, string sender, string recipient, string content, string subject,
            int hopCount = 10, bool isBodyHtml = false, List<IMessageHeader> headers = null)
            : this(Guid.NewGuid().ToString(), source, sender, recipient, content, subject, hopCount, isBodyHtml, headers)
        {
        }

        /// <summary>
        /// A system mail: its source is the system extension.
        /// </summary>
        public EmailMessage(string sender, string recipient, string content, string subject,
            int hopCount = 10, bool isBodyHtml = false, List<IMessageHeader> headers = null)
            : this(Guid.NewGuid().ToString(), SystemExtension.Instance, sender, recipient, content, subject, hopCount, isBodyHtml, headers)
        {
        }

        public string Subject { get; set; }

        public bool IsBodyHtml { get; private set; }

        public List<AttachmentWithFilePath> AttachmentsWithFilePaths { get; private set; }

        /// <summary>
        /// Attaches a copy of the file (the file itself is left alone); throws when it cannot be read.
        /// </summary>
        public void AddAttachment(string filePath, string name)
        {
            using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                Add(stream, name);
        }

        /// <summary>
        /// Attaches a copy of the stream's content, so the caller may close the stream.
        /// </summary>
        public void AddAttachment(Stream stream, string name)
        {
            Add(stream, name);
        }

        public void AddAttachment(List<AttachmentWithFilePath> attachments)
        {
            foreach (var attachment in attachments)
                AddAttachment(attachment);
        }

        /// <summary>
        /// Keeps the content in memory and in a temporary file, which a resend reads once the streams
        /// are released and which is deleted with the message.
        /// </summary>
        private void Add(Stream stream, string name)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            if (AttachmentsWithFilePaths.Sum(a => a.Attachment.ContentStream.Length) + copy.Length > MaxAttachmentsSize)
                throw new AttachmentsOverSizedException();
            string tempFile = Path.GetTempFileName();
            File.WriteAllBytes(tempFile, copy.ToArray());
            copy.Position = 0;
            AttachmentsWithFilePaths.Add(new AttachmentWithFilePath(new Attachment(copy, name), tempFile));
        }

        private void AddAttachment(AttachmentWithFilePath attachment)
        {
            long size = AttachmentsWithFilePaths.Sum(a => a.Attachment.ContentStream.Length);
            if (size + attachment.Attachment.ContentStream.Length > MaxAttachmentsSize)
                throw new AttachmentsOverSizedException();
            AttachmentsWithFilePaths.Add(attachment);
        }

        private bool deleteFiles;

        /// <summary>
        /// Lets Dispose delete the attachments' files.
        /// </summary>
        public void FileDeletionEnabled()
        {
            deleteFiles = true;
        }

        /// <summary>
        /// Closes the attachments' in-memory copies; the file paths are kept.
        /// </summary>
        public void ReleaseAttachmentsStreams()
        {
            foreach (var attachment in AttachmentsWithFilePaths)
                attachment.Attachment.Dispose();
        }

        /// <summary>
        /// Releases the attachments and, when file deletion is enabled, deletes their temporary files.
        /// </summary>
        public void Dispose()
        {
            ReleaseAttachmentsStreams();
            if (deleteFiles)
                foreach (var attachment in AttachmentsWithFilePaths.Where(a => a.Filepath != null))
                    File.Delete(attachment.Filepath);
        }

        /// <summary>
        /// True when the text is not a plain e-mail address (empty, a device ID, malformed).
        /// </summary>
        public static bool IsInValidEmail(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
                return true;
            try
            {
                return new MailAddress(address).Address != address.Trim();
            }
            catch (FormatException)
            {
                return true;
            }
        }
    }

    /// <summary>
    /// An e-mail attachment and the temporary file that holds its content.
    /// </summary>
    public class AttachmentWithFilePath
    {
        public AttachmentWithFilePath(Attachment attachment, string filepath)
        {
            Attachment = attachment;
            Filepath = filepath;
        }

        public Attachment Attachment { get; private set; }

        public string Filepath { get; private set; }
    }

    /// <summary>
    /// Thrown when an attachment would make the attachments of a message larger than 25 MB.
    /// </summary>
    public class AttachmentsOverSizedException : Exception
    {
        public AttachmentsOverSizedException()
            : base("The size of the attachments is over 25 MB")
        {
        }
    }
}
