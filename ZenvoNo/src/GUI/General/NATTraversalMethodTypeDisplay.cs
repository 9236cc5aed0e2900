/*
 * Defines the NAT traversal choices shown in the UI, serialized as their number text, each paired
 * with an extra text box.
 */
using GarmeNia.Network;
using EltaTor.ConfigGenerator.Attributes;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZenvoNo.GUI.General
{
    /// <summary>
    /// Set STUN on/off in UI 
    /// </summary>
    [DataContract]
    public enum NATTraversalMethodTypeDisplay
    {
        /// <summary>
        /// EnumMember values equal the integer values; for example, MANUAL serializes as "3", and
        /// its extra box is for NATPublicIP.
        /// </summary>
        [EnumMember(Value = "1")]
        [Display(Name = "Discover public IP address using STUN server")]
        [Html(AdditionalTextBoxFor = "NATStunServerAddress")]
        STUN = 1,

        [EnumMember(Value = "3")]
        [Display(Name = "Enter public IP address manually")]
        [Html(AdditionalTextBoxFor = "NATPublicIP")]
        MANUAL = 3
    }
}
