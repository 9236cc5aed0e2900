/*
 * Holds a command's numeric result code, message text and SmsId, and can turn itself into an XML
 * string. The code-based constructor looks up the message text from the ResponseManager singleton.
 * ToXml serializes into a memory stream, rewinds it and decodes the bytes as UTF-8.
 * CommandResultEventArgs wraps a result together with an optional recipient and back-pressed flag,
 * and its constructors chain.
 */
using System.Xml.Serialization;
using VeltaBex.GartaTor.Responses;
using System;
using System.IO;
using System.Text;
namespace VeltaBex.GartaTor
{
    public class CommandResult : HttpNotification
    {
        [HttpParam]
        public int Code { get; set; }

        [HttpParam]
        public string Message { get; set; }


        [HttpParam]
        public string SmsId { get; set; }

        public CommandResult()
        {
        }

        /// <summary>
        /// The message text comes from the shared ResponseManager, with infoArgs passed along for
        /// formatting.
        /// </summary>
        public CommandResult(ResponseCodes code, params object[] infoArgs)
        {
            // Stores the enum's underlying integer, and the same code picks the message text on
            // the next line.
            Code = (int)code;
            Message = ResponseManager.GetInstance().GetMessage(code, infoArgs);
        }

        public virtual string ToXml()
        {
            string xml = null;

            using (MemoryStream stream = new MemoryStream())
            {
                // Serializes the runtime type, so subclass properties appear in the XML.
                XmlSerializer serializer = new XmlSerializer(this.GetType());
                serializer.Serialize(stream, this);
                // After serializing, the position sits at the end, so without this rewind ReadAll
                // would get zero bytes and ToXml would return an empty string.
                stream.Position = 0;
                xml = Encoding.UTF8.GetString(ReadAll(stream));
            }

            return xml;
        }

        private byte[] ReadAll(Stream stream)
        {
            // Reads in 32 KB chunks until Read returns zero bytes.
            byte[] buffer = new byte[32768];
            int readByteCount;

            using (MemoryStream ms = new MemoryStream())
            {
                while (true)
                {
                    readByteCount = stream.Read(buffer, 0, buffer.Length);
                    // A zero return marks the end of the stream, so the bytes gathered so far are
                    // the full content.
                    if (readByteCount <= 0)
                    {
                        return ms.ToArray();
                    }
                    ms.Write(buffer, 0, readByteCount);
                }
            }
        }
    }

    public class CommandResultEventArgs : EventArgs
    {
        public CommandResult CommandResult { get; private set; }

        public string To { get; private set; }

        public bool BackPressed { get; private set; }

        public CommandResultEventArgs(CommandResult result)
        {
            CommandResult = result;
        }

        /// <summary>
        /// Each overload delegates to the shorter one, so an unset To stays null and an unset
        /// BackPressed stays false.
        /// </summary>
        public CommandResultEventArgs(CommandResult result, string to)
            : this(result)
        {
            To = to;
        }

        public CommandResultEventArgs(CommandResult result, string to, bool backpressed)
            : this(result, to)
        {
            BackPressed = backpressed;
        }
    }
}
