/*
 * Message header that carries the Reply-To addresses passing a loose format check; a null input
 * list gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ozeki.VoIP;

namespace VeltaBex.Message.Email.Headers
{
    public class ReplyToHeaderList : IMessageHeader
    {
        public ReplyToHeaderList(List<string> replyToList)
        {
            ReplyToList = new List<string>();
            if (replyToList != null)
            {
                // Uses the same filter as the Cc header: an entry needs an '@', a later '.', a
                // non-digit and one more character. Null entries and entries that fail are dropped
                // without error.
                foreach (var replyTo in replyToList.Where(replyTo => replyTo != null && Regex.Match(replyTo, "^.*@.*\\.[^0-9].@*").Success))
                {
                    ReplyToList.Add(replyTo);
                }
            }
        }

        public List<string> ReplyToList { get; private set; }
    }
}
