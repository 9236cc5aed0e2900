/*
 * Message header that carries the Cc addresses passing a loose format check; a null input list
 * gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ozeki.VoIP;

namespace VeltaBex.Message.Email.Headers
{
    public class CcHeaderList : IMessageHeader
    {
        public CcHeaderList(List<string> ccToList)
        {
            CcToList = new List<string>();
            if (ccToList != null)
            {
                foreach (var ccTo in ccToList.Where(ccTo => ccTo != null && Regex.Match(ccTo, "^.*@.*\\.[^0-9].@*").Success))
                {
                    CcToList.Add(ccTo);
                }
            }
        }

        public List<string> CcToList { get; private set; }
    }
}
