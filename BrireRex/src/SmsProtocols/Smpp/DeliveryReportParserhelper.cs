/*
 * Turns the text fields of an SMPP delivery report into values: a timestamp string becomes a
 * DateTime through a chain of exact-format parses, and the stat and err fields become a
 * DeliveryStatus. Both methods are static and swallow parse failures, returning a default instead
 * of throwing.
 */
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

            // A null or unparsable configured format makes ParseExact throw, which moves on to the
            // fixed formats below.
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
                    // Ten digits: a two-digit year, then month, day, hour and minute, with no
                    // seconds.
                    result = DateTime.ParseExact(scts, "yyMMddHHmm",
                        CultureInfo.InvariantCulture);
                }
                catch
                {
                    try
                    {
                        // Under the invariant culture, MMM matches English month abbreviations.
                        // This form has no gap between year and hour, and the next attempt accepts
                        // one space there.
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


            // This is still the time captured at entry when no format matched.
            return result;
        }

        /// <summary>
        /// Get statusCode from PDU and ErrorCode
        /// </summary>
        public static DeliveryStatus GetStatusCode(string stat, string err)
        {
            // Every branch overwrites this start value except a buffered report whose error code
            // is not positive.
            DeliveryStatus stateCode = DeliveryStatus.Unknown;
            // Matching is exact and case sensitive, with a text form and a single-digit form per
            // status. For example, "DELIVRD", "DELIVERED" and "2" all give Successfull, while
            // "delivrd" or a null stat falls to default.
            switch (stat)
            {
                case "SCHEDULED":
                case "0":
                    stateCode = DeliveryStatus.Scheduled;
                    break;
                case "ENROUTE":
                case "1":
                    stateCode = DeliveryStatus.Enrouted;
                    break;
                case "DELIVRD":
                case "DELIVERED":
                case "2":
                    stateCode = DeliveryStatus.Successfull;
                    break;
                case "EXPIRED":
                case "3":
                    stateCode = DeliveryStatus.Expired;
                    break;
                case "DELETED":
                case "4":
                    stateCode = DeliveryStatus.Deleted;
                    break;
                case "UNDELIV":
                case "UNDLVRD":
                case "5":
                    stateCode = DeliveryStatus.Undeliverable;
                    break;
                case "ACKED":
                case "ACCEPTD":
                case "ACCEPTED":
                case "6":
                    stateCode = DeliveryStatus.SMS_ACCEPTED;
                    break;
                case "UNKNOWN":
                case "7":
                    stateCode = DeliveryStatus.Unknown;
                    break;
                case "REJECTD":
                case "REJECTED":
                case "FAILED":
                case "8":
                    stateCode = DeliveryStatus.Rejected;
                    break;
                case "SKIPPED":
                case "9":
                    stateCode = DeliveryStatus.Skipped;
                    break;
                // Buffered stays Unknown unless the error field parses to a positive number,
                // which marks it undeliverable; a null or non-numeric error counts as zero.
                case "BUFFERD":
                    int errcode = 0;
                    try
                    {
                        // For example, err "003" parses to 3 and marks the report undeliverable,
                        // while "000" gives 0 and leaves it Unknown. Null or non-numeric text
                        // throws and lands in the catch.
                        errcode = Int32.Parse(err);
                    }
                    catch
                    {
                        errcode = 0;
                    }

                    if (errcode > 0)
                    {
                        stateCode = DeliveryStatus.Undeliverable;
                    }



                    break;
                // Any unlisted value, such as "10", ends as Unknown.
                default:
                    stateCode = DeliveryStatus.Unknown;
                    break;
            }

            return stateCode;
        }
    }
}
