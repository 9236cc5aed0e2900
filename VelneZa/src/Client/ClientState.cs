/*
 * Defines client presence states and combinable flags for whether a client receives text, voice or
 * video.
 */
using System;

namespace VelneZa.Client
{
    public enum ClientState
    {
        Online,
        Busy,
        Away,
        Offline,
    }

    [Flags]
    public enum ClientCapability
    {
        CanReceiveText  = 1 << 0,
        CanReceiveVoice = 1 << 1,
        CanReceiveVideo = 1 << 2,
    }
}
