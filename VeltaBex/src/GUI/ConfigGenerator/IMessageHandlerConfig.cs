/*
 * Config shape for a handler of messages, exposing one messages-per-minute setting that the
 * generator renders in its own group.
 */
using System.ComponentModel.DataAnnotations;
using EltaTor.ConfigGenerator.Attributes;

namespace VeltaBex.GUI.ConfigGenerator
{
    public interface IMessageHandlerConfig
    {

        /// <summary>
        /// Range admits 0 to 60000 per minute. The description states that 0 means the license's
        /// speed applies.
        /// </summary>
        [Range(0, 60000)]
        [GroupAttribute("Message processing capabilities", "This option determines the message processing speed of this extension or outside line.")]
        [Display(Name = "Override message processing speed (MPM)", Description = "This option enables you to control the message processing speed of this given extension or outside line. If left blank, the message processing speed of your license will be used instead. Please note that you can not exceed the speed of your license, and the message processing speed is shared between all message processing extensions or outside lines in Nimbus PBX. Set 0 for default value.")]
        int MessagesPerMinute { get; set; }
    }
}
