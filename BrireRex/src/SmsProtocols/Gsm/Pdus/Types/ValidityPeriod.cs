/*
 * Base for validity period kinds. Each subclass supplies its encoded hex through GetValue.
 */
namespace BrireRex.SmsProtocols.Gsm.Pdus.Types
{
   abstract class ValidityPeriod
    {
       public abstract string GetValue();
    }
}
