/*
 * Builds the SMS-SUBMIT PDUs for one envelope. It picks a character set for the message text and
 * splits the decoded text into segments, then creates one SmsPduSubmit per segment, all with the
 * same recipient, SMSC address, coding scheme and delivery report flag. When there is more than
 * one segment, each PDU gets a user data header whose concatenation element pairs one shared
 * reference number with the part index and the part count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex.Message.SMS;
using BrireRex.Drivers.Common;
using BrireRex.SmsProtocols.Gsm.Pdus;
namespace BrireRex.Drivers.GsmModem
{
    public class GsmOutPduProvider
    {
        int maxUDbyte;
        public GsmOutPduProvider(int maxUDinBytes)
        {
            maxUDbyte = maxUDinBytes;
        }

        public List<SMSPdu> GetEnvelopePdu(Envelope env,bool deliverReportRequest,string SMCAddress="")
        {

            
            var lst = new List<SMSPdu>();
            string decodedText;//decoded text.  
            var EncodingType = DataCodingHandler.DecideDataCoding(env.MessageData, out decodedText);
            var us = DataCodingHandler.GetSegmentedUserText(decodedText, EncodingType);
            // The reference is drawn once per envelope so every segment of the message carries the
            // same value. Random.Next(255) yields 0 to 254.
            var UDHSegmentNumber = new Random().Next(byte.MaxValue);
            
            DataCodingScheme scheme;
            switch (EncodingType)
            {
                case SmsCharsetEncoding.GSM7Bit:
                    // GSM 7-bit maps to coding octet 0. Every other encoding maps to octet 8,
                    // which GeneralDataCoding splits into alphabet 2 and class 0.
                    scheme = new GeneralDataCoding(0);
                    break;
                default:
                    scheme = new GeneralDataCoding(8);
                    break;
            }

            for (int i = 0; i < us.Count; i++)
            {
                SmsPduSubmit sumitPdu;
                if (us.Count > 1)
                {
                    var UDHeader = new UDHeader();

                    // Part numbers start at 1, so a text split into three segments gives parts
                    // 1/3, 2/3 and 3/3.
                    UDHeader.AddIE(new UDHIEConcatenatedShortMessage(UDHSegmentNumber, i + 1, us.Count));
                   
                    sumitPdu = new SmsPduSubmit(us[i], env.Recipient,SMCAddress, scheme, deliverReportRequest, UDHeader);
                    var pdu = sumitPdu.ToString(); 
                }
                else
                {
                    // A message that fits one segment gets no header at all.
                    sumitPdu = new SmsPduSubmit(us[i], env.Recipient,SMCAddress, scheme, deliverReportRequest, null);
                    
                }
                lst.Add(sumitPdu);
                

            }
            return lst;
        }

  
    }
}
