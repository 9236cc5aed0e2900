/*
 * UI flow-control choice; Display labels RtsCts as Rts/Cts.
 */
using System.ComponentModel.DataAnnotations;

namespace BrireRex.GUI.ViewModels
{
    enum HwHandshake
    {
        [Display(Name = "Rts/Cts")]
        RtsCts,
        None
    }
}
