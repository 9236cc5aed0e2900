using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Settings.Attributes;
using EltaTor.ConfigGenerator.Attributes;

namespace VeltaBex.Config.Voicemail
{
    /// <summary>
    /// Stores the voice mail configuration of a user.
    /// </summary>
    [DataContract]
    [ConfigClass]
    public sealed class VoiceMailConfig : EventArgs, IBaseExtensionConfig
    {
        /// <summary>
        /// Should the user get the AudioTrack of the voicemail in an E-mail?
        /// </summary>
        [DataMember]
        public bool SendInEmail { get; private set; }

        
        /// <summary>
        /// Gets or sets the message root path.
        /// </summary>
        /// <value>
        /// The message root path.
        /// </value>
        [DataMember]
        [Required]
        public string MessageRootPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether voicemail mailbox rule should be created
        /// for extensions which use this voicemail configuration.
        /// </summary>
        /// <value>
        ///   <c>true</c> if create rules; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool CreateRules { get; set; }

        /// <summary>
        /// Gets the type of the voicemail format.
        /// </summary>
        /// <value>
        /// The type of the voicemail format.
        /// </value>
        [DataMember]
        public VoiceMailFileFormatType VoicemailFormatType { get; private set; }

        /// <summary>
        /// Gets the minimum length of the record in seconds.
        /// </summary>
        /// <value>
        /// The minimum length of the record in seconds.
        /// </value>
        [DataMember]
        public int MinimumRecordLengthInSeconds { get; private set; }


        /// <summary>
        /// The GartaTor script to execute when the user records his voicemail
        /// </summary>
        [DataMember]
        public string RecordGartator { get; set; }

        /// <summary>
        /// The GartaTor script to execute when the user accesses his voicemail
        /// </summary>
        [DataMember]
        public string PlayGartator { get; set; }

        /// <summary>
        /// Gets or sets the record behaviour.
        /// </summary>
        /// <value>
        /// The record behaviour.
        /// </value>
        [DataMember]
        public VoiceMailBehaviour RecordBehaviour { get; set; }

        /// <summary>
        /// Gets or sets the play behaviour.
        /// </summary>
        /// <value>
        /// The play behaviour.
        /// </value>
        [DataMember]
        public VoiceMailBehaviour PlayBehaviour { get; set; }

        /// <summary>
        /// Gets or sets the greeting message behaviour.
        /// </summary>
        /// <value>
        /// The greeting message behaviour.
        /// </value>
        [DataMember]
        public GreetingMessageBehaviour GreetingMessageBehaviour { get; set; }

        /// <summary>
        /// Gets or sets the TTS greeting text.
        /// </summary>
        /// <value>
        /// The TTS greeting text.
        /// </value>
        [DataMember]
        public string TTSGreetingText { get; set; }

        /// <summary>
        /// Gets or sets the greeting message sound file.
        /// </summary>
        /// <value>
        /// The greeting message sound file.
        /// </value>
        [DataMember]
        public string GreetingMessageSoundFile { get; set; }

        /// <summary>
        /// A free-text description of this voicemail configuration.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Construct a string to describe the voice mail config
        /// </summary>
        /// <returns>Ex.: 11 (True) - 11</returns>
        public override string ToString()
        {
            // Writes ID twice around Enabled; for ID "11" and Enabled true it gives "11 (True) -
            // 11".
            return string.Format("{0} ({1}) - {2}", ID, Enabled, ID);
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="VoiceMailConfig"/> is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool Enabled { get; set; }

        /// <summary>
        /// The unique identifier of the voicemail extension.
        /// </summary>
        [DataMember]
        public string ID { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="VoiceMailConfig"/> class.
        /// </summary>
        public VoiceMailConfig() : this("", "", "", true, VoiceMailFileFormatType.MP3, 2,true)
        {
            // $recordpath, $format and $greetingmessagemode are placeholders left in the text for
            // later substitution. Pressing any digit, * or #, or 5 seconds of silence, ends the
            // recording.
            RecordGartator = @"
<GartaTor>
    $greetingmessagemode
	<Delay>2</Delay>
	<Beep></Beep>
	<Record RecordPath='$recordpath' Format='$format' Inactivity='5' FinishDigits='1234567890*#'></Record>
    <Speak>Your message has been saved.</Speak>
</GartaTor>";

            // Menu script. Key 1 plays each new message and then moves it to $oldmessagepath, so
            // it is offered as old next time. Key 2 plays old messages and offers deletion,
            // waiting 3 seconds for the key. Key 3 re-records the greeting.
            PlayGartator = @"
<GartaTor>
    <UserInput repeat='true' digits='1'>
        <InitialCommands>
            <Speak>This is the voicemail of user $username .</Speak>
            <Speak>To listen to your new messages, press 1.</Speak>
            <Delay>1</Delay>
            <Speak>To listen to your old messages, press 2.</Speak>
            <Delay>1</Delay>
            <Speak>To record a new greeting message, press 3.</Speak>
            <Delay>2</Delay>
        </InitialCommands>
        <Inputs>
            <Input key='1'>
                <ForEach source='voicemails'>
                    <Speak>This voicemail has been recorded at $item.date from $item.from .</Speak>
                    <Play>$item.message</Play>
                    <MoveFile SourceFile='$item.message' TargetDirectory='$oldmessagepath'></MoveFile>
                </ForEach>
                <Speak>You have no new messages.</Speak>
            </Input>
            <Input key='2'>
                <ForEach source='oldvoicemails'>
                    <Speak>This voicemail has been recorded at $item.date from $item.from .</Speak>
                    <Play>$item.message</Play>
                    <UserInput digits='1' timeout='3'>
                        <InitialCommands>
                            <Speak>To delete this message, press 1.</Speak>
                        </InitialCommands>
                        <Inputs>
                            <Input key='1'>
                                <DeleteFile>$item.message</DeleteFile>
                            </Input>
                        </Inputs>
                    </UserInput>
                </ForEach>
                <Speak>End of old messages.</Speak>
            </Input>
            <Input key='3'>
                <Speak>Your new greeting message will be recorded. The recording will start after the beep.</Speak>
                <Delay>1</Delay>
	            <Beep></Beep>
	            <Record RecordPath='$greetingmessage' Format='$format' Inactivity='5' FinishDigits='1234567890*#'></Record>
                <Speak>Your new greeting message has been saved.</Speak>
            </Input>
        </Inputs>
    </UserInput>
</GartaTor>        
";
            // Runs after the chained constructor, so every default-built config greets with TTS
            // even though that constructor never sets the behaviour.
            GreetingMessageBehaviour = VeltaBex.Config.Voicemail.GreetingMessageBehaviour.TextToSpeech;
            // $callee is left as a placeholder for the callee to be filled in when the greeting is
            // spoken.
            TTSGreetingText = "You have reached the voicemail of $callee. Please leave a message after the beep.";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VoiceMailConfig" /> class.
        /// </summary>
        /// <param name="localExtension">The local extension.</param>
        /// <param name="displayName">The display name.</param>
        /// <param name="messageRootPath">The message root path.</param>
        /// <param name="enabled">if set to <c>true</c> is enabled.</param>
        /// <param name="voicemailFormatType">Type of the voicemail format.</param>
        /// <param name="minimum_record_length_in_seconds">The minimum_record_length_in_seconds.</param>
        /// <param name="sendInEmail">if set to <c>true</c> [send in email].</param>
        public VoiceMailConfig(string localExtension, string displayName, string messageRootPath,
            bool enabled, VoiceMailFileFormatType voicemailFormatType,
            int minimum_record_length_in_seconds, bool sendInEmail = true)
        {
            // The extension ID doubles as the voicemail config ID. displayName is accepted but
            // never stored.
            ID = localExtension;
            Enabled = enabled;
            MessageRootPath = messageRootPath;
            VoicemailFormatType = voicemailFormatType;
            // Stored as given with no range check. Zero or a negative value is kept as it is.
            MinimumRecordLengthInSeconds = minimum_record_length_in_seconds;
            SendInEmail = sendInEmail;
        }
    }
}
