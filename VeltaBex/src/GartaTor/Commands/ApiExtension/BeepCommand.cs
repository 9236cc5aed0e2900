/*
 * Plays a tone into an active phone call as a command that accepts no request and only returns a
 * response. OnStarted checks that there is a call, then InitPlayer wires a tone player through a
 * media connector into a call audio sender and starts the tone. The three media objects are shared
 * fields that OnCleanUp later disconnects and disposes.
 */
using System;
using System.Collections.Generic;
using VeltaBex.Media;
using Ozeki.Media.MediaHandlers;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    public class BeepCommand : AbstractCommand
    {
        private TonePlayer tonePlayer;

        private MediaConnector mediaConnector;

        private PhoneCallAudioSender sender;


        public override string Name
        {
            get { return "Beep"; }
        }

        public override string Description
        {
            get { return "Plays a beep sound." ; }
        }

        public override bool RequestSupported
        {
            get { return false; }
        }

        public override bool ResponseSupported
        {
            get { return true; }
        }

        public override bool NeedCall
        {
            get { return true; }
        }

        public override List<ResponseCodes> Responses
        {
            get { return new List<ResponseCodes>(); }
        }

        public override CommandCategory Category
        {
            get { return CommandCategory.ApiExtension; }
        }

        protected bool InitPlayer(CommandContext context)
        {
            try
            {
                tonePlayer = new TonePlayer();

                sender = new PhoneCallAudioSender();

                mediaConnector = new MediaConnector();
                // Routes the tone player's audio into the sender, which is attached to the call
                // next.
                mediaConnector.Connect(tonePlayer, sender);

                sender.AttachToCall(context.Call);

                // The command completes when the tone has played, not as soon as it starts.
                tonePlayer.Stopped += (s, e) => OnCompleted();
                tonePlayer.PlayTone();
            }
            catch (Exception ex)
            {
                // A failure anywhere in setup reports CallConnectFailed with the call ID and the
                // exception message, then ends the command at once.
                OnErrorOccured(new CommandResult(ResponseCodes.CallConnectFailed, context.Call.CallID, ex.Message), null);
                OnCompleted();
                return false;
            }
            return true;
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            if (context == null || context.Call == null)
            {
                return new CommandResult(ResponseCodes.InappropriateCommand, Name);
            }

            // Ok is returned whether or not setup succeeded, because any failure has already been
            // reported through OnErrorOccured.
            InitPlayer(context);

            return new CommandResult(ResponseCodes.Ok);
        }

        protected override void OnCleanUp()
        {
            base.OnCleanUp();
            try
            {
                if (mediaConnector != null)
                {
                    // The sender is disposed inside this check because InitPlayer creates the
                    // sender and the connector together.
                    mediaConnector.Disconnect(tonePlayer, sender);

                    sender.Dispose();
                    mediaConnector.Dispose();
                }
                if(tonePlayer != null)
                {
                    tonePlayer.Dispose();
                }
            }
            catch { }
        }

    }
}
