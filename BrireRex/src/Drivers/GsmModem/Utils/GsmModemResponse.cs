/*
 * Pairs a modem result code with the response text. The parameterless constructor starts at Error
 * with empty data, so success must be set explicitly.
 */
namespace BrireRex.Drivers.GsmModem.Utils
{
    class GsmModemResponse
    {
        public GsmModemRespResult RespResult { get; set; }
        public string ResponseData { get; set; }

        public GsmModemResponse()
        {
            RespResult = GsmModemRespResult.Error;
            ResponseData = "";
        }
        public GsmModemResponse(GsmModemRespResult respResult,string response)
        {
            this.RespResult = respResult;
            this.ResponseData = response;
        }
        
    }
}
