/*
 * Holds the default voicemail texts as constants: a script that records a caller's message, a
 * script for the mailbox owner's menu, and a spoken greeting. Each script is an XML document with
 * a GartaTor root element. The $ tokens inside them ($recordpath, $format, $username,
 * $oldmessagepath, $greetingmessage, $callee, $greetingmessagemode and the $item.* values) are
 * filled in before the text is used. The record script and the menu's key 3 both use $format and
 * the same Record settings, so a greeting and a message are recorded in the same way.
 */
using System.Linq;

namespace VeltaBex.Config.Voicemail
{
    /// <summary>
    /// Default GartaTor scripts and greeting text. Tokens starting with $ are placeholders that are
    /// replaced before the script runs, so their names must match whatever performs the
    /// substitution.
    /// </summary>
    public class VoiceMailDefaultGartatorScripts
    {
        /// <summary>
        /// Runs for a caller: first whatever replaces $greetingmessagemode, then Delay 2, a beep,
        /// and a recording to $recordpath. Recording stops after the Inactivity value of 5 or when
        /// any digit, * or # is pressed, and a confirmation is then spoken.
        /// </summary>
        public const string RecordGartator = "\r\n<GartaTor>\r\n    $greetingmessagemode\r\n\t<Delay>2</Delay>\r\n\t<Beep></Beep>\r\n\t<Record RecordPath='$recordpath' Format='$format' Inactivity='5' FinishDigits='1234567890*#'></Record>\r\n    <Speak>Your message has been saved.</Speak>\r\n</GartaTor>";
        /// <summary>
        /// The owner's menu reads one digit and repeats. Key 1 plays each entry of voicemails with
        /// its date and sender, then moves the file into $oldmessagepath. Key 2 plays each entry of
        /// oldvoicemails and, for each one, waits up to timeout 3 for a 1, which deletes that file.
        /// Key 3 records a new greeting to $greetingmessage.
        /// </summary>
        public const string PlayGartator = "\r\n<GartaTor>\r\n" +
            "    <UserInput repeat='true' digits='1'>\r\n" +
            "        <InitialCommands>\r\n" +
            "            <Speak>This is the voicemail of user $username .</Speak>\r\n" +
            "            <Speak>To listen to your new messages, press 1.</Speak>\r\n" +
            "            <Delay>1</Delay>\r\n" +
            "            <Speak>To listen to your old messages, press 2.</Speak>\r\n" +
            "            <Delay>1</Delay>\r\n" +
            "            <Speak>To record a new greeting message, press 3.</Speak>\r\n" +
            "            <Delay>2</Delay>\r\n" +
            "        </InitialCommands>\r\n" +
            "        <Inputs>\r\n" +
            "            <Input key='1'>\r\n" +
            "                <ForEach source='voicemails'>\r\n" +
            "                    <Speak>This voicemail has been recorded at $item.date from $item.from .</Speak>\r\n" +
            "                    <Play>$item.message</Play>\r\n" +
            "                    <MoveFile SourceFile='$item.message' TargetDirectory='$oldmessagepath'></MoveFile>\r\n" +
            "                </ForEach>\r\n" +
            "                <Speak>You have no new messages.</Speak>\r\n" +
            "            </Input>\r\n" +
            "            <Input key='2'>\r\n" +
            "                <ForEach source='oldvoicemails'>\r\n" +
            "                    <Speak>This voicemail has been recorded at $item.date from $item.from .</Speak>\r\n" +
            "                    <Play>$item.message</Play>\r\n" +
            "                    <UserInput digits='1' timeout='3'>\r\n" +
            "                        <InitialCommands>\r\n" +
            "                            <Speak>To delete this message, press 1.</Speak>\r\n" +
            "                        </InitialCommands>\r\n" +
            "                        <Inputs>\r\n" +
            "                            <Input key='1'>\r\n" +
            "                                <DeleteFile>$item.message</DeleteFile>\r\n" +
            "                            </Input>\r\n" +
            "                        </Inputs>\r\n" +
            "                    </UserInput>\r\n" +
            "                </ForEach>\r\n" +
            "                <Speak>End of old messages.</Speak>\r\n" +
            "            </Input>\r\n" +
            "            <Input key='3'>\r\n" +
            "                <Speak>Your new greeting message will be recorded. The recording will start after the beep.</Speak>\r\n" +
            "                <Delay>1</Delay>\r\n" +
            "\t            <Beep></Beep>\r\n" +
            "\t            <Record RecordPath='$greetingmessage' Format='$format' Inactivity='5' FinishDigits='1234567890*#'></Record>\r\n" +
            "                <Speak>Your new greeting message has been saved.</Speak>\r\n" +
            "            </Input>\r\n" +
            "        </Inputs>\r\n" +
            "    </UserInput>\r\n" +
            "</GartaTor>        \r\n";
        /// <summary>
        /// Spoken greeting text; $callee is replaced with the called party before it is used.
        /// </summary>
        public const string GreetingMessage = "You have reached the voicemail of $callee. Please leave a message after the beep.";
    }
}
