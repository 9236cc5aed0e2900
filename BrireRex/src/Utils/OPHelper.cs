/*
 * Creates a directory and returns any failure as a message instead of throwing it.
 */
using System.IO;

namespace BrireRex.Utils
{
  class OPHelper
  {
    public static bool CreateDirectory(string dirname, out string errormsg)
    {
      try
      {
        // The message is empty on success.
        errormsg = "";
        Directory.CreateDirectory(dirname);
        return true;
      }
      catch (System.Exception ex)
      {
        errormsg = ex.Message;
        return false;
      }
    }



  }
}
