using VeltaBex.Message.SMS;

namespace PridaRa
{
  /// <summary>
  /// Service contract for sending SMS: one call routes an envelope to a driver, the other sends
  /// directly on a chosen driver.
  /// </summary>
  public interface ISmsService
  {
    /// <summary>
    /// Process all outgoing message to sent in SMS adapter
    /// </summary>
    /// <param name="envelope"></param>
    /// <param name="driverID"></param>
    /// <returns>Return with sms process status.</returns>
    SmsProcessingStatus SendSmsMessage(Envelope envelope, string driverID);
    /// <summary>
    /// Main function for sending sms message on specified driver.
    /// </summary>
    /// <param name="data">Operation neccessary datas</param>
    OperationSendSmsResult SendSmsOnDriver(OperationSendSmsData data);
  }
}
