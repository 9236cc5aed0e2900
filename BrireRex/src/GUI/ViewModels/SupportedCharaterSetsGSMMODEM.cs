/*
 * Modem charset choices; values start at 1, zero matches neither.
 */
namespace BrireRex.GUI.ViewModels
{
    enum SupportedCharaterSetsGSMMODEM
    {
        Gsm7bit = 1,
        Ucs2 = 2,
    }
}
