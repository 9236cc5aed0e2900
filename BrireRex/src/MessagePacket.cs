/*
 * Couples an envelope with the id of its owning extension and a processing status. Every
 * constructor chains to the one-argument form, so the owner starts as an empty string and the
 * status as Unknown unless an overload sets them.
 */
using VeltaBex.Message;
using VeltaBex.Message.SMS;


namespace BrireRex
{

        public class MessagePacket
        {




            public Envelope Envelope { get; private set; }

            public string OwnerExtensionId { get; private set; }

            /// <summary>
            /// The only member settable from outside, so the status can change while envelope and
            /// owner stay fixed.
            /// </summary>
            public SmsProcessingStatus Status { get; set; } 


            /// <summary>
            /// Status starts as Unknown and the owner as an empty string, never null.
            /// </summary>
            public MessagePacket(Envelope envelope)
            {

                this.Envelope = envelope;
                Status = SmsProcessingStatus.Unknown;
                OwnerExtensionId = "";
            }


            /// <summary>
            /// Status stays Unknown, as set by the chained constructor.
            /// </summary>
            public MessagePacket(Envelope envelope, string ownerUserId)
                :this(envelope)
            {
                OwnerExtensionId = ownerUserId;
            }


            public MessagePacket(Envelope envelope,SmsProcessingStatus status)
                :this(envelope)
            {
                OwnerExtensionId = "";
                Status = status;
            }

            public MessagePacket(Envelope envelope,string ownerExtensionId,SmsProcessingStatus smsProcessingStatus):
            this(envelope)
            {
                OwnerExtensionId = ownerExtensionId;
                Status = smsProcessingStatus;

            }



        }

    }
