/*
 * Base class for the steps of an echo call. RecordAndPlayCallHandler owns one derived instance at
 * a time, calls Start on it and forwards call state changes to it. A step ends by calling
 * OnCompleted, which closes the step and asks the owner for the next one. Media hookups go through
 * the owner, so each step only attaches and detaches its own player or recorder.
 */
using System;
using GarmeNia;
using GarmeNia.Util;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;

namespace JalriDex.RecordAndPlay
{
    internal abstract class AbstractRecordAndPlayState
    {
        /// <summary>
        /// Records whether OnPaused has run without a matching OnResumed, so repeated held or
        /// connected notifications do not pause or resume twice.
        /// </summary>
        private bool _isPaused = false;

        protected AbstractRecordAndPlayState(IPBXCall call, IRecordAndPlayCallHandler handler)
        {
            Call = call;
            BaseHandler = handler;
        }

        public event EventHandler<GenericEventArgs<RecordAndPlayStates>> Completed;

        internal abstract RecordAndPlayStates State { get; }

        protected IPBXCall Call { get; private set; }

        protected IRecordAndPlayCallHandler BaseHandler { get; private set; }

        protected log4net.ILog Logger
        {
            get
            {
                return BaseHandler.Logger;
            }
        }

        /// <summary>
        /// Maps call states onto the step's lifecycle: the first held state pauses, a later
        /// Connected resumes only if paused, and an ended call closes the step. Subclasses that
        /// override this must call the base version to keep that behavior.
        /// </summary>
        internal virtual void CallStateChanged(CallState callState)
        {
            if (CallStateEx.IsHeld(callState))
            {
                if (!_isPaused)
                {
                    _isPaused = true;
                    OnPaused();
                }
            }
            else if (CallState.Connected == callState)
            {
                if (_isPaused)
                {
                    _isPaused = false;
                    OnResumed();
                }
            }
            else if (CallStateEx.IsCallEnded(callState))
            {
                Close();
            }
        }

        internal virtual void OnPaused()
        { }

        internal virtual void OnResumed()
        { }

        internal abstract void Start();

        internal virtual void Close()
        {}

        /// <summary>
        /// A null sender is ignored, so derived steps can pass fields that were never created.
        /// </summary>
        protected void ConnectMediaSender(IAudioSender sender)
        {
            if (sender == null) return;
            BaseHandler.ConnectSender(sender);
        }

        protected void DisconnectMediaSender(IAudioSender sender)
        {
            if (sender == null) return;
            BaseHandler.DisconnectSender(sender);
        }

        protected void ConnectMediaReceiver(IAudioReceiver receiver)
        {
            if (receiver == null) return;
            BaseHandler.ConnectReceiver(receiver);
        }

        protected void DisconnectMediaReceiver(IAudioReceiver receiver)
        {
            if (receiver == null) return;
            BaseHandler.DisconnectReceiver(receiver);
        }

        protected void SendBeep()
        {
            BaseHandler.SendBeep();
        }

        /// <summary>
        /// Close runs before NextState so that this step's media is detached before the owner
        /// builds and starts the next step. NextState also calls Close on the current step, so
        /// Close must tolerate being called twice.
        /// </summary>
        protected void OnCompleted(RecordAndPlayStates nextState)
        {
            Close();
            BaseHandler.NextState(nextState);
        }
    }
}
