/*
 * Relative validity period with a fixed value. GetValue always returns the hex octet "AA",
 * whichever constructor built the instance.
 */
namespace BrireRex.SmsProtocols.Gsm.Pdus.Types
{
    /// <summary>
    /// ValidityPeriod for a TPDU.
    /// </summary>
   class RelativeValidityPeriod : ValidityPeriod
    {
       public RelativeValidityPeriod()
            : base()
        {           
        }

       public RelativeValidityPeriod(string hexString)
            : base()
        {
        }

       private byte value;
      

       public override string GetValue()
       {
           return "AA";
       }
    }
}
