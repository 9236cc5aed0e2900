/*
 * Contract for a runnable voicemail action that signals completion by event.
 */
using System;

namespace RennoMex
{
    internal interface IVoiceMailCommand
    {
        string ExtensionUserName { get; }
        void Execute();

        event EventHandler Completed;
    }
}
