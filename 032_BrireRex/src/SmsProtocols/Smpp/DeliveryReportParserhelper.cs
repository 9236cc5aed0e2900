using System;
using System.Globalization;
using System.Linq;
using VeltaBex.Message.SMS;

namespace BrireRex.SmsProtocols.Smpp
{
    class DeliveryReportParserhelper
    {
        /// <summary>
        /// Decode datetime from string
        /// </summary>
        public static DateTime DecodeDateTime(string scts, string DeliveryreportDateformat)
        {
            // Falls back to the current local time when no format matches, so the caller never
            // gets an exception.
            DateTime result = DateTime.Now;

            try
            {
                // Tries the configured format, then fixed formats in order; the first that parses
                // wins.
                result = DateTime.ParseExact(scts, DeliveryreportDateformat, CultureInfo.InvariantCulture);
            }
            catch
            {
                try
                {
                    result = DateTime.ParseExact(scts, "yyMMddHHmm",
                        CultureInfo.InvariantCulture);
                }
                catch
                {
                    try
                    {
                        result = DateTime.ParseExact(scts, "dd-MMM-yyHH:mm",
                            CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        try
                        {
                            result = DateTime.ParseExact(scts, "dd-MMM-yy HH:mm",
                                CultureInfo.InvariantCulture);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Get statusCode from PDU and ErrorCode
        /// </summary>
        public static DeliveryStatus GetStatusCode(string stat, string err)
        {
            DeliveryStatus stateCode = DeliveryStatus.SMS_UNKNOWN;
            switch (stat)
            {
                case "SCHEDULED":
                case "0":
                    stateCode = DeliveryStatus.SMS_QUEUED;
                    break;
                case "ENROUTE":
                case "1":
                    stateCode = DeliveryStatus.SMS_SENT;
                    break;
                case "DELIVRD":
                case "DELIVERED":
                case "2":
                    stateCode = DeliveryStatus.SMS_DELIVERED;
                    break;
                case "EXPIRED":
                case "3":
                    stateCode = DeliveryStatus.SMS_EXPIRED;
                    break;
                case "DELETED":
                case "4":
                    stateCode = DeliveryStatus.SMS_DELETED;
                    break;
                case "UNDELIV":
                case "UNDLVRD":
                case "5":
                    stateCode = DeliveryStatus.SMS_UNDELIVERABLE;
                    break;
                case "ACKED":
                case "ACCEPTD":
                case "ACCEPTED":
                case "6":
                    stateCode = DeliveryStatus.SMS_ACCEPTED;
                    break;
                case "UNKNOWN":
                case "7":
                    stateCode = DeliveryStatus.SMS_UNKNOWN;
                    break;
                case "REJECTD":
                case "REJECTED":
                case "FAILED":
                case "8":
                    stateCode = DeliveryStatus.SMS_FAILED;
                    break;
                case "SKIPPED":
                case "9":
                    stateCode = DeliveryStatus.SMS_SKIPPED;
                    break;
                // Buffered stays SMS_UNKNOWN unless the error field parses to a positive number,
                // which marks it undeliverable; a null or non-numeric error counts as zero.
                case "BUFFERD":
                    int errcode = 0;
                    try
                    {
                        errcode = Int32.Parse(err);
                    }
                    catch
                    {
                        errcode = 0;
                    }

                    if (errcode > 0)
                    {
                        stateCode = DeliveryStatus.SMS_UNDELIVERABLE;
                    }



                    break;
                default:
                    stateCode = DeliveryStatus.SMS_UNKNOWN;
                    break;
            }

            return stateCode;
        }
    }
}
