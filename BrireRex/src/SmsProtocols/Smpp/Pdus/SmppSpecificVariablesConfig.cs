/*
 * Carries the configured date format string used for delivery reports, set once through the
 * constructor.
 */
namespace BrireRex.SmsProtocols.Smpp.Pdus
{
    class SmppSpecificVariablesConfig
    {
        #region Public Properties
        
        public string DeliveryReportDateFormat { get; set; }
        #endregion


    public SmppSpecificVariablesConfig(string deliveryFormat){
            this.DeliveryReportDateFormat = deliveryFormat;
            
        }
    }
}
