/*
 * Sets a validity end four days after construction. GetValue always throws NotSupportedException,
 * so this kind cannot be encoded.
 */
using System;

namespace BrireRex.SmsProtocols.Gsm.Pdus.Types
{
   class AbsoluteValidityPeriod:ValidityPeriod
    {
       private DateTime valid;

       public AbsoluteValidityPeriod()
        {
            valid = DateTime.Now + new TimeSpan(4, 0, 0, 0);
        }

       public override string GetValue()
       {
           throw new NotSupportedException();
       }
    }
}
