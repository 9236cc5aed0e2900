/*
 * Lists whether a recorded call carried audio or video, serialized by member name.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using GarmeNia.Settings;


namespace VeltaBex.CallHistory
{
    [DataContract]
    public enum CallType
    {
        [EnumMember]
        Audio,
        [EnumMember]
        Video
    }
}
