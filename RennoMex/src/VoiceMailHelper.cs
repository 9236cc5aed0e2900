/*
 * Builds per-user voicemail locations under a root folder and lists recorded messages. Each user
 * has root/user/new, root/user/old and root/user/greetingmessage.mp3. Listing checks that the
 * folder exists, then gathers files of both saved extensions.
 */
namespace RennoMex
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using VeltaBex.Config.Voicemail;

    public class VoiceMailHelper
    {
        public static string GetNewMessagesPath(string userName, string voiceMailRootPath)
        {
            // Path.Combine only joins the parts and checks nothing on disk; for example, root
            // C:\vm and user 1001 give C:\vm\1001\new.
            return Path.Combine(voiceMailRootPath, userName, "new");
        }

        public static string GetOldMessagesPath(string userName, string voiceMailRootPath)
        {
            return Path.Combine(voiceMailRootPath, userName, "old");
        }

        public static string GetGreetingMessageFileName(string userName, string voiceMailRootPath)
        {
            return Path.Combine(voiceMailRootPath, userName, "greetingmessage.mp3");
        }

        public static IEnumerable<string> GetNewVoiceMails(string userName, string voiceMailRootPath, VoiceMailFileFormatType type = VoiceMailFileFormatType.Wav)
        {
            string directory = GetNewMessagesPath(userName, voiceMailRootPath);
            return GetVoiceMails(directory, type);
        }

        public static IEnumerable<string> GetOldVoiceMails(string userName, string voiceMailRootPath, VoiceMailFileFormatType type = VoiceMailFileFormatType.Wav)
        {
            string directory = GetOldMessagesPath(userName, voiceMailRootPath);
            return GetVoiceMails(directory, type);
        }

        public static IEnumerable<string> GetVoiceMails(string directory, VoiceMailFileFormatType type = VoiceMailFileFormatType.Wav)
        {
            if (!Directory.Exists(directory))
            {
                // A missing folder yields an empty list rather than an exception, so a mailbox
                // that was never written to reads as empty.
                return new List<string>();
            }

            // The pattern uses the extension the messages are saved with ("*.wav", "*.mp3"), as file
            // matching may be case-sensitive.
            List<string> files = new List<string>(Directory.GetFiles(directory, "*." + VoiceMailFileFormatType.Wav.ToFileExtension()));
            files.AddRange(new List<string>(Directory.GetFiles(directory, "*." + VoiceMailFileFormatType.MP3.ToFileExtension())));
            // Files in one folder share the path prefix, so sorting orders them by name. Names
            // starting with the yyyy-MM-dd-HH-mm stamp written by VoiceMailRecordCommand therefore
            // come out oldest first.
            files.Sort();
            return files;
        }
    }
}
