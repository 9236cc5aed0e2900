/*
 * Event data carrying the login name and password from a bind attempt, along with the transaction
 * id used to match the reply.
 */
namespace BrireRex.SmsProtocols.Smpp.Session.EventArgumemts
{
    using System;

    class LoginInfoEventArgs :  EventArgs
    {
        #region Properties
        
        public string LoginName { get; private set; }

        public string Password { get; private set; }
       public uint TransactionId { get; private set; }
        #endregion

        public LoginInfoEventArgs(string loginName, string password, uint transactionId)
        {
            this.TransactionId = transactionId;
            this.LoginName = loginName;
            this.Password = password;
            // Repeats the assignment from the first line of the constructor; the value does not
            // change.
            TransactionId = transactionId;
        }
    }
}
