/*
 * UI software flow-control choice; Display labels Xonoff as XON/XOFF.
 */
using System.ComponentModel.DataAnnotations;

namespace BrireRex.GUI.ViewModels
{
    enum SwHandshake
    {
        [Display(Name = "XON/XOFF")]
        Xonoff,
        None
    }
}
