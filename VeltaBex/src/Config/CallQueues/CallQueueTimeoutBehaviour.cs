/*
 * Lists what a call queue does on timeout. Each choice names, through HtmlAttribute, the property
 * whose text box appears beside it: the text-to-speech text or the transfer number. It has no
 * data-contract attributes.
 */
using System.ComponentModel.DataAnnotations;
using EltaTor.ConfigGenerator.Attributes;
using GarmeNia.Settings;

namespace VeltaBex.Config.CallQueues
{
    public enum CallQueueTimeoutBehaviour
    {
        [Display(Name = "Play a pre-defined text-to-speech text and disconnect call")]
        [HtmlAttribute(AdditionalTextBoxFor = "TimeoutTextToSpeech", Style = "width: 300px" )]
        TextToSpeech,

        [Display(Name = "Transfer the call to another extension")]
        [HtmlAttribute(AdditionalTextBoxFor = "TimeoutBlindTransferNumber")]
        BlindTransfer
    }
}
