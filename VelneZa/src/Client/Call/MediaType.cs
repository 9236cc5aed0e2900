/*
 * Defines the media kinds a call can carry, as combinable flags.
 */
using System;

namespace VelneZa.Client.Call
{
    /// <summary>
    /// Values are powers of two, so kinds combine bitwise; for example Audio | Video is 6 and Text
    /// | Audio | Video is 7.
    /// </summary>
    [FlagsAttribute]
    public enum MediaType
    {
        Text = 1,
        Audio = 2,
        Video = 4
    }
}
