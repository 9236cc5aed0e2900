/*
 * Source of an intro prompt, a file or text, marked as a DataContract for serialization.
 */
using System.Runtime.Serialization;
namespace OPSSDKCommon.Model.Config
{
    [DataContract]
    public enum IntroPromptType : int
    {
        File = 0,
        Text = 1
    }
}
