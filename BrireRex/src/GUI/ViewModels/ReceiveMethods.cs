/*
 * UI receive choices named after +CMGL and +CMGR; CMGL is zero.
 */
namespace BrireRex.GUI.ViewModels
{
    enum ReceiveMethods
    {
        CMGL,
        CMGR
    }

}
