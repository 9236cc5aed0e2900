/*
 * Validity period for when none is present. GetValue returns an empty string.
 */
namespace BrireRex.SmsProtocols.Gsm.Pdus.Types
{
   class NotPeresntValidityPeriod : ValidityPeriod
    {

       public override string GetValue()
       {
           return "";
       }
    }
}
