/*
 * Turns raw AT-command replies from a GSM modem into strings, numbers, lists and enum results
 * using regular expressions, with one static method per reply kind. The GMI, CGMM and ATI
 * identification replies are cut down to the text between the echoed command and the closing OK.
 * ParseCNMIQ expands the modem's supported-value lists through getValueArray2 and getValueArray,
 * and GetCNMI then picks one value per field from that result to build a CNMI setting string. The
 * message list and read methods pair each header line with the line after it, which holds the
 * message text or PDU. The class keeps no state, so its methods can be called in any order.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using BrireRex.Drivers.GsmModem.Utils;

namespace BrireRex.Drivers.GsmModem {
  internal class GsmModemMsgParser {
    /// <summary>
    /// Captures the text inside one pair of parentheses; for example "(0,1)" gives 0,1.
    /// </summary>
    public const string prandata = @"[(]([^)]*)[)]";

    /// <summary>
    /// Copies getValueArray's strings into an ArrayList, the form that GetCNMI searches with
    /// Contains and indexes.
    /// </summary>
    public static ArrayList getValueArray2(string text) {
      ArrayList arl = new ArrayList();
      string[] strArr = getValueArray(text);
      for (int i = 0; i < strArr.Length; i++)
        arl.Add(strArr[i]);

      return arl;
    }

    /// <summary>
    /// Expands dash ranges and then splits on commas. For example "0-2" becomes "0,1,2" and then
    /// {"0","1","2"}, "0,2" gives {"0","2"}, "1" gives {"1"}, and an empty string gives an empty
    /// array.
    /// </summary>
    public static string[] getValueArray(string text) {
      string pattern = ".*([0-9]+)[-]([0-9]+).*";

      Match m = Regex.Match(text, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
      // Each pass replaces one found range with its comma list and searches again, so the loop
      // ends once no digits-dash-digits text is left.
      while (m.Success) {
        GroupCollection gc = m.Groups;
        string number1 = gc[1].ToString();
        string number2 = gc[2].ToString();
        string rangeOfNumbers = "";
        for (int i = int.Parse(number1); i <= int.Parse(number2); i++) {
          if (i > int.Parse(number1))
            rangeOfNumbers += ",";
          rangeOfNumbers += i;
        }
        text = text.Replace(number1 + "-" + number2, rangeOfNumbers);
        m = Regex.Match(text, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
      }
      // This one-slot array is kept only for non-empty text without a comma.
      string[] arrayctrl = new string[1];

      if (text.IndexOf(',') > -1)
        arrayctrl = text.Split(',');
      else if (text.Length > 0)
        arrayctrl[0] = text;
      else
        arrayctrl = new string[0];

      return arrayctrl;
    }

    public static string ParseGMI(string input) {
      // With Multiline, ^ matches at every line start, so this removes the echoed line up to GMI
      // and the line breaks after it. The next step removes the final OK, and Trim clears what is
      // left. For example "AT+GMI\r\nMaker\r\n\r\nOK\r\n" becomes "Maker".
      string result = Regex.Replace(input, "^.*GMI[\r\n]*", "", RegexOptions.Multiline);
      result = Regex.Replace(result, "[\r\n]*OK[\r\n]*$", "", RegexOptions.Multiline).Trim();
      return result;
    }

    public static string ParseCGMM(string input) {
      string result = Regex.Replace(input, "^.*CGMM[\r\n]*", "", RegexOptions.Multiline);
      result = Regex.Replace(result, "[\r\n]*OK[\r\n]*$", "", RegexOptions.Multiline).Trim();
      return result;
    }

    public static string ParseATI(string input) {
      string result = Regex.Replace(input, "^.*ATI[\r\n]*", "", RegexOptions.Multiline);
      result = Regex.Replace(result, "[\r\n]*OK[\r\n]*$", "", RegexOptions.Multiline).Trim();
      // Each doubled line break left inside a multi-line ATI body becomes one space; single line
      // breaks stay.
      result = result.Replace("\r\n\r\n", " ");
      return result;
    }

    public static string ParseCSCA(string input) {
      string result = "";
      // The capture is greedy, so it runs to the last quote on the line. For example +CSCA:
      // "+123456",145 followed by OK gives +123456. A reply that does not match gives an empty
      // string.
      string pattern = ".*[+]CSCA: \"(.*)\".*[\r\n]*OK.*";
      Match m = Regex.Match(input, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
      if (m.Success) {
        GroupCollection gc = m.Groups;
        if (gc.Count > 0)
          result = gc[1].ToString();
      }
      return result.Trim().Replace("\r", "").Replace("\n", " ");
    }

    public static string ParsePDUMode(string input) {
      string result = "";
      // The capture is the rest of the +CMGF line before the OK line and is returned without
      // trimming; a reply that does not match gives an empty string.
      string pattern = ".*[+]CMGF: (.*)[\r\n]*OK.*";
      Match m = Regex.Match(input, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
      if (m.Success) {
        GroupCollection gc = m.Groups;
        if (gc.Count > 0)
          result = gc[1].ToString();
      }
      return result;
    }

    public static CPINResult ParseCPIN(string input, out string textResponse) {
      textResponse = "Unknown";
      string at = input;
      // Checks run in order and the first hit wins. The plain PIN and PUK tests must exclude PIN2
      // and PUK2, because "+CPIN: SIM PIN" is a prefix of "+CPIN: SIM PIN2". PH-SIM and PH-NET
      // replies do not contain "+CPIN: SIM", so the earlier tests miss them.
      if (at.Contains("+CPIN: READY")) {
        textResponse = "PIN code is entered properly or PIN code is not required.";
        return CPINResult.READY;
      } else if (at.Contains("+CPIN: SIM PIN") && !at.Contains("+CPIN: SIM PIN2")) {
        textResponse = "PIN code needs to be entered";
        return CPINResult.PIN1;
      } else if (at.Contains("+CPIN: SIM PUK") && !at.Contains("+CPIN: SIM PUK2")) {
        textResponse = "PUK code needs to be entered";
        return CPINResult.PUK1;
      } else if (at.Contains("+CPIN: SIM PIN2")) {
        textResponse = "PIN2 code needs to be entered";
        return CPINResult.PIN2;
      } else if (at.Contains("+CPIN: SIM PUK2")) {
        textResponse = "PUK2 code needs to be entered";
        return CPINResult.PUK2;
      } else if (at.Contains("+CPIN: PH-SIM PIN")) {
        textResponse = "SIM lock (phone-to-SIM) is required";
        return CPINResult.PHSIM;
      } else if (at.Contains("+CPIN: PH-NET PIN")) {
        textResponse = "Network personnalisation is required";
        return CPINResult.PHNET;
      } else if (at.Contains("+CME ERROR:")) {
        textResponse = "SIM failure";
        return CPINResult.ERROR;
      } else
        return CPINResult.UNKNOWN;
    }

    public static CPINResult ParseCPINEnter(string input, out string textResponse) {
      // The error test comes first, so a reply holding both +CME ERROR and OK counts as ERROR.
      if (input.Contains("+CME ERROR:")) {
        textResponse = "Invalid PIN code";
        return CPINResult.ERROR;
      } else if (input.Contains("OK")) {
        textResponse = "PIN code accepeted";
        return CPINResult.READY;
      } else
        textResponse = "Unknown";
      return CPINResult.UNKNOWN;
    }

    public static System.Collections.Generic.List<string> ParseCPMSQ(string text) {
      System.Collections.Generic.List<string> storageArray = new System.Collections.Generic.List<string>();
      string[] storageArrayCTRL = new string[1];

      // Supported <mem1>, <mem2> and <mem3> types: e.g. +CPMS: (("SM","BM"),("SR"),("SM","BM"))
      GroupCollection gc = Regex.Match(text, ".*CPMS: ["+@"\(]+([^\)]*).*", RegexOptions.IgnoreCase | RegexOptions.Multiline).Groups;
      // The pattern skips the opening parentheses and captures up to the first closing one, which
      // is the <mem1> list. For the sample above, "SM","BM" loses its quotes and splits into
      // {"SM","BM"}; without that group the list is just {"SM"}.
      if (gc.Count > 1) {
        string mem1_mem2_mem3 = gc[1].ToString();
        mem1_mem2_mem3 = mem1_mem2_mem3.Replace("\"", "");
        if (mem1_mem2_mem3.IndexOf(',') > -1)
          storageArrayCTRL = mem1_mem2_mem3.Split(',');
        else {
          storageArrayCTRL = new string[1];
          storageArrayCTRL[0] = mem1_mem2_mem3;
        }
      } else
        storageArrayCTRL[0] = "SM";

      for (int storageCounter = 0; storageCounter < storageArrayCTRL.Length; storageCounter++)
        storageArray.Add(storageArrayCTRL[storageCounter]);

      return storageArray;
    }

    public static void ParseCPMS(string text, out int messageCount, out int memorySize) {
      // Needs two bare numbers right after "CPMS: ". For example "+CPMS: 3,20,3,20,3,20" gives 3
      // and 20. Digits that overflow int set both outputs to 10, and a reply without the pattern
      // gives 0 and 10.
      GroupCollection gc = Regex.Match(text, ".*CPMS: ([0-9]+),([0-9]+).*", RegexOptions.IgnoreCase | RegexOptions.Multiline).Groups;
      if (gc.Count > 1) {
        string msgCount = gc[1].ToString();
        string memSizeCount = gc[2].ToString();
        try {
          messageCount = int.Parse(msgCount);
          memorySize = int.Parse(memSizeCount);
        } catch {
          messageCount = 10;
          memorySize = 10;
        }
      } else {
        messageCount = 0;
        memorySize = 10;
      }
    }

    public static string ParseCOPS(string text) {
      // A numeric reply such as "+COPS: 0,2,12345" returns "12345"; a quoted third field does not
      // match and gives an empty string.
      GroupCollection gc = Regex.Match(text, ".*COPS: ([0-9]+),([0-9]+),([0-9]+).*", RegexOptions.IgnoreCase | RegexOptions.Multiline).Groups;
      string results;
      if (gc.Count > 2) {
        try {
          results = gc[3].ToString();
        } catch {
          results = "";
        }
      } else
        return "";

      return results;
    }

    public static string ParseCOPS2(string text) {
      // Reads a quoted third field instead, so "+COPS: 0,0,\"Name\"" returns Name without its
      // quotes; any other shape gives an empty string.
      GroupCollection gc = Regex.Match(text, ".*COPS: ([0-9]+),([0-9]+),\"([^\"]+)\".*", RegexOptions.IgnoreCase | RegexOptions.Multiline).Groups;
      string results;
      if (gc.Count > 2) {
        try {
          results = gc[3].ToString();
        } catch {
          results = "";
        }
      } else
        return "";

      return results;
    }

    /// <summary>
    /// Builds "mode,mt,bm,ds,bfr" from the five lists that ParseCNMIQ returns, in that index order.
    /// For each field, a preference string lists candidate digits in order and the first one the
    /// modem supports wins; if none is supported, the field's first listed value is used. memreader
    /// comes back as "CMGL" when the modem lacks what direct CMT reading needs.
    /// </summary>
    public static string GetCNMI(ArrayList supported, ref string memreader) {
      string cnmicode = "";

      // Supported <mode> types: e.g. +CNMI: (0,1),(0-2),(0),(0,2),(0,1)
      // ---------------------------------------------^^^--------------
      // Since MODE 1 = DIRECT ROUT, and 2 = RESERVED BUFFER, it wait 
      // we have to  give priorety to DIRECT/BUFFER MODE, but some modems
      // Requests 'sim', so that way (if direct/buffered is not support)
      // we have to change the 'CMT' read to 'CMGL'. So modem see we 
      // prefer SIM memory, and will not giving you an error when 
      // we using the CMT (direct) message read.

      // give priorety to DIRECT/BUFFER MODE
      ArrayList modearray = (ArrayList)supported[0];
      string cnmi = "";
      // With CMT wanted, support for mode 2 or 1 gives the order 2,1,0,3; otherwise the order is
      // 0,2,1,3 and reading switches to CMGL.
      if (memreader == "CMT") {
        cnmi = "2013";
        if (modearray.Contains("2") || modearray.Contains("1")) // 1 = FOR DIRECT
          cnmi = "2103"; // 2 = FOR BUFFERED
        else {
          cnmi = "0213";
          memreader = "CMGL";
        }
      } else
        cnmi = "0213";

      // Example with +CNMI: (0,1),(0-2),(0),(0,2),(0,1) and "CMT": mode takes 1, mt takes 2, bm
      // tries 2 and 1 and then takes 0, ds tries 1 and then takes 2, and bfr takes 0. The result
      // is "1,2,0,2,0", and memreader stays "CMT".
      if (modearray.Contains(cnmi[0].ToString()))
        cnmicode = cnmi[0] + ",";
      else if (modearray.Contains(cnmi[1].ToString()))
        cnmicode = cnmi[1] + ",";
      else if (modearray.Contains(cnmi[2].ToString()))
        cnmicode = cnmi[2] + ",";
      else if (modearray.Contains(cnmi[3].ToString()))
        cnmicode = cnmi[3] + ",";
      else
        cnmicode += (string)modearray[0] + ",";

      // --------------------------------------------^^^----------------
      // Supported <mt> types: e.g. +CNMI: (0,1),(0-2),(0),(0,2),(0,1)
      // -------------------------------------------------^^^---------            

      // Also give priorety to DIRECT/BUFFER mt MODE
      ArrayList mtarray = (ArrayList)supported[1];
      // The later steps test memreader again. A switch to CMGL here, or in the mode step, leaves
      // mt on the order 1,0,2 but sends bm and ds to their non-CMT orders.
      if (memreader == "CMT") {
        cnmi = "102";
        // if direct/buffer is supoorted, use it.
        if (mtarray.Contains("2"))
          cnmi = "210";
        else
          memreader = "CMGL";
      } else
        cnmi = "012";

      if (mtarray.Contains(cnmi[0].ToString()))
        cnmicode += cnmi[0] + ",";
      else if (mtarray.Contains(cnmi[1].ToString()))
        cnmicode += cnmi[1] + ",";
      else if (mtarray.Contains(cnmi[2].ToString()))
        cnmicode += cnmi[2] + ",";
      else
        cnmicode += (string)mtarray[0] + ",";

      // -------------------------------------------------^^^---------            
      // Supported <bm> types: e.g. +CNMI: (0,1),(0-2),(0),(0,2),(0,1)
      // -------------------------------------------------------^^^---            

      // Also give priorety to DIRECT/BUFFER bm MODE
      if (memreader == "CMT")
        cnmi = "210";
      else
        cnmi = "021";

      ArrayList bmarray = (ArrayList)supported[2];
      if (bmarray.Contains(cnmi[0].ToString()))
        cnmicode += cnmi[0] + ",";
      else if (bmarray.Contains(cnmi[1].ToString()))
        cnmicode += cnmi[1] + ",";
      else if (bmarray.Contains(cnmi[2].ToString()))
        cnmicode += cnmi[2] + ",";
      else
        cnmicode += (string)bmarray[0] + ",";

      // -------------------------------------------------------^^^---            
      // Supported <ds> types: e.g. +CNMI: (0,1),(0-2),(0),(0,2),(0,1)
      // ----------------------------------------------------------^^^            

      // give priorety to DIRECT/BUFFER ds MODE (if CMT mode wanted)
      if (memreader == "CMT")
        cnmi = "120";
      else
        cnmi = "210";

      ArrayList dsarray = (ArrayList)supported[3];
      if (dsarray.Contains(cnmi[0].ToString()))
        cnmicode += cnmi[0] + ",";
      else if (dsarray.Contains(cnmi[1].ToString()))
        cnmicode += cnmi[1] + ",";
      else if (dsarray.Contains(cnmi[2].ToString()))
        cnmicode += cnmi[2] + ",";
      else
        cnmicode += (string)dsarray[0] + ",";

      // ----------------------------------------------------------^^^            
      // Supported <bfr> types: e.g. +CNMI: (0,1),(0-2),(0),(0,2),(0,1)
      // -----------------------------------------------------------^^^^ 
      ArrayList bfrarray = (ArrayList)supported[4];
      // 0 is preferred over 1 for &lt;bfr&gt;.
      if (bfrarray.Contains("0"))
        cnmicode += "0";
      else if (bfrarray.Contains("1"))
        cnmicode += "1";
      else
        cnmicode += (string)bfrarray[0];

      // -----------------------------------------------------------^^^^ 

      return cnmicode;
    }

    /// <summary>
    /// Captures five parenthesized lists and expands each one, so (0,1),(0-2),(0),(0,2),(0,1)
    /// yields {0,1},{0,1,2},{0},{0,2},{0,1}. The expansion of ranges is what lets GetCNMI find "1"
    /// inside "0-2".
    /// </summary>
    public static ArrayList ParseCNMIQ(string text) {
      ArrayList result = new ArrayList();

      GroupCollection gc = Regex.Match(text, ".*CNMI: [\\(]([^\\)]*)[\\)]," +
                            @"[\(]([^\)]*)[\)],[\(]([^\)]*)[\)]," +
                            @"[\(]([^\)]*)[\)],[\(]([^\)]*)[\)].*", RegexOptions.IgnoreCase | RegexOptions.Multiline).Groups;

      // A reply without five lists gets five lists that each hold just "0", so every GetCNMI
      // lookup has an entry to fall back on.
      if (gc.Count > 4) {
        // <mode> = 0 = BUFFER INCOMING MESSAGE AND ANNOUNCE BY +CMTI: URC |
        // <mode> = 1 = FORWARD MESSAGE TO DTE AS URC - +CMT:             |
        // <mode> = 2 = HELD IN ME, AND IF NOT POSSIBLE IN THAT MODE,     |
        //              THEN <MODE=1> CAN BE USED INSTEAD.                |
        //                                                                |
        string mode = gc[1].ToString();
        // <mt>   = 0 = NO SMS NOTIFICATION WILL BE ROUTED.               |
        // <mt>   = 1 = SMS SAVED TO DEF STORAGE MEM AND ROUTED TO TE     |
        //              BY +CMTI, (THEN TE USE +CMGR TO READ SMS).        |  
        // <mt>   = 2 = ALL SMS (EXCEPT CBM) ROUTED TO TE +CMT ONLY       |
        string mtari = gc[2].ToString();
        // <bm>   = 0 = NO CBM WILL BE ROUTED TO TE (standart)            |
        string mtarA = gc[3].ToString();
        // <ds>   = 0 = NO SMS-STATUS-REPORTS WILL BE ROUTED TO TE        |
        // <ds>   = 1 = STORED SMS-REPORTS AND ROUTED TO TE BY +CDSI      |
        // <ds>   = 2 = ALL STATUS REPORTS ROUTED TO TE BY UNSOLISITED    |
        //              RESPONSES +CDS                                    |
        string mtarB = gc[4].ToString();
        // <bfr>  = 0 = (DEFAULT): TE BUFFER OF UNSOLISITED RESULT CODES  |
        //                         (+CMT/+CMTI/ ETC) SHOULD BE CLEARED.   |
        // <bfr>  = 1 = TE BUFFER OF UNSOLISITED RESULT CODES (+CMT/      |
        //              +CMTI ETC) SHOULD BE FLUSHED TO DTE IMMEDIATELY |
        //              AFTER THE REPORTING RESTRICTION (OTHER=<MODE>  |
        //              VALUE IS CHANGED FROM 0 TO 1         
        string bfrari = gc[5].ToString();
        result.Add(getValueArray2(mode));
        result.Add(getValueArray2(mtari));
        result.Add(getValueArray2(mtarA));
        result.Add(getValueArray2(mtarB));
        result.Add(getValueArray2(bfrari));
      } else {
        ArrayList defaultMode = new ArrayList();
        defaultMode.Add("0");
        result.Add(defaultMode);
        ArrayList defaultMt = new ArrayList();
        defaultMt.Add("0");
        result.Add(defaultMt);
        ArrayList defaultBm = new ArrayList();
        defaultBm.Add("0");
        result.Add(defaultBm);
        ArrayList defaultDs = new ArrayList();
        defaultDs.Add("0");
        result.Add(defaultDs);
        ArrayList defaultBfr = new ArrayList();
        defaultBfr.Add("0");
        result.Add(defaultBfr);
      }

      return result;
    }

    public static int ParseCREG(string text) {
      // "+CREG: 0,1" returns 1, the second number, which is the registration status. A reply that
      // does not match, or a number that int.Parse rejects, gives -1.
      GroupCollection gc = Regex.Match(text, ".*CREG: ([0-9]+),([0-9]+).*", RegexOptions.IgnoreCase | RegexOptions.Multiline).Groups;
      int results;
      if (gc.Count > 1) {
        try {
          results = int.Parse(gc[2].ToString());
        } catch {
          results = -1;
        }
      } else
        return -1;

      return results;
    }

    /// <summary>
    /// Fills four parallel lists, one entry per message in reply order, and returns whether any
    /// message was found.
    /// </summary>
    public static bool ParseCMGLText(string input, out System.Collections.Generic.List<string> messageTextArray, out System.Collections.Generic.List<string> senderNumberArray, out System.Collections.Generic.List<DateTime> sentTimeArray, out System.Collections.Generic.List<string> memPositionArray) {
      memPositionArray = new System.Collections.Generic.List<string>();
      messageTextArray = new System.Collections.Generic.List<string>();
      sentTimeArray = new System.Collections.Generic.List<DateTime>();
      senderNumberArray = new System.Collections.Generic.List<string>();
      bool hasMessages = false;
      // Empty lines are dropped, so each header sits directly above its text line. The loop stops
      // one short of the end so that the i + 1 read stays in range.
      string[] splittedResult = input.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < splittedResult.Length - 1; i++) {
        string resultElement = splittedResult[i];
        // Group 1 is the storage index, group 3 the sender without quotes, and group 5 the rest of
        // the line, which holds the quoted timestamp.
        string pattern = ".*.CMGL: ([^,]+),([^,]*),\"([^,]*)\",([^,]*),(.*)";
        Match m = Regex.Match(resultElement, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
        if (m.Success) {
          GroupCollection gc = m.Groups;
          if (gc.Count > 4) {
            string messagePosition = gc[1].ToString();
            string messageText = splittedResult[i + 1].Trim();
            string sender = gc[3].ToString();
            string timeSent = gc[5].ToString();

            // SAMPLE: 09/07/08,09:55:33+12
            DateTime dtTimeSent = DateTime.Now;

            // After the opening quote, "yy/MM/dd,hh:mm:ss+zz" splits into seven character pairs.
            // Groups 1 to 6 give the year (2000 + yy), month, day, hour, minute and second, and
            // the zone pair is ignored. Without a match the time stays at the local current time.
            pattern = @"""(..).(..).(..).(..).(..).(..).(..).*";
            Match msent = Regex.Match(timeSent, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            if (msent.Success) {
              gc = msent.Groups;
              DateTime dserverTimeSent = new DateTime(2000 + int.Parse(gc[1].ToString()), int.Parse(gc[2].ToString()),
                          int.Parse(gc[3].ToString()), int.Parse(gc[4].ToString()),//HOUR
                          int.Parse(gc[5].ToString()), int.Parse(gc[6].ToString()));//MINUTE         
              dtTimeSent = dserverTimeSent;
            }
            messageTextArray.Add(messageText);
            sentTimeArray.Add(dtTimeSent);
            senderNumberArray.Add(sender);
            memPositionArray.Add(messagePosition);
            hasMessages = true;
            // Skips the text line just used, so it is never tested as a header.
            i++;
          }
        }
      }
      return hasMessages;
    }

    /// <summary>
    /// The PDU-mode form of ParseCMGLText: each header gives its index from group 1, and the next
    /// line gives the PDU. The line pairing and the parallel lists work the same way.
    /// </summary>
    public static bool ParseCMGL(string input, out System.Collections.Generic.List<string> pduArray, out System.Collections.Generic.List<string> memPositionArray) {
      memPositionArray = new System.Collections.Generic.List<string>();
      pduArray = new System.Collections.Generic.List<string>();
      bool hasMessages = false;
      string[] splittedResult = input.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < splittedResult.Length - 1; i++) {
        string resultElement = splittedResult[i];
        string pattern = ".*.CMGL: ([^,]+),.*";
        Match m = Regex.Match(resultElement, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
        if (m.Success) {
          GroupCollection gc = m.Groups;
          if (gc.Count > 0) {
            string messagepos = gc[1].ToString();
            string pdu = splittedResult[i + 1].Trim();
            pduArray.Add(pdu);
            memPositionArray.Add(messagepos);
            hasMessages = true;
            i++;

          }
        }
      }
      return hasMessages;
    }

    /// <summary>
    /// Reads only the first +CMGR header and the line after it. The sender comes from group 2, and
    /// the timestamp from group 4 is decoded as in ParseCMGLText. Without a header the method
    /// returns false with empty strings and the current time.
    /// </summary>
    public static bool ParsCMGRinTextMode(string input, out string messageText, out string senderNumber, out System.DateTime sentTime) {
      bool hasMessage = false;
      messageText = "";
      senderNumber = "";
      sentTime = DateTime.Now;
      string[] splittedResult = input.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
      for (int i = 0; i < splittedResult.Length - 1; i++) {
        string resultElement = splittedResult[i];
        string pattern = ".*.CMGR: ([^,]*),\"([^,]*)\",([^,]*),(.*)";
        Match m = Regex.Match(resultElement, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
        if (m.Success) {
          GroupCollection gc = m.Groups;
          if (gc.Count > 4) {
            messageText = splittedResult[i + 1].Trim();
            senderNumber = gc[2].ToString();
            string timeSent = gc[4].ToString();

            // SAMPLE: 09/07/08,09:55:33+12
            pattern = @"""(..).(..).(..).(..).(..).(..).(..).*";
            Match msent = Regex.Match(timeSent, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            if (msent.Success) {
              gc = msent.Groups;
              DateTime dserverTimeSent = new DateTime(2000 + int.Parse(gc[1].ToString()), int.Parse(gc[2].ToString()),
                          int.Parse(gc[3].ToString()), int.Parse(gc[4].ToString()),//HOUR
                          int.Parse(gc[5].ToString()), int.Parse(gc[6].ToString()));//MINUTE         
              sentTime = dserverTimeSent;
            }
            hasMessage = true;
            break;
          }
        }
      }
      return hasMessage;
    }

    public static bool ParseCMGR(string input, out String pdu) {
      pdu = "";
      bool hasMessage = false;
      // The header's three fields must be followed by CR LF and a hex line that ends in CR or LF;
      // group 2 is that PDU. IgnoreCase also admits lowercase hex.
      string pattern = ".*(.CMGR: [^,]*,[^,]*,[^,]*" + '\r' + @"\n([0-9A-F]+))[" + '\r' + @"\n].*";
      Match m = Regex.Match(input, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
      if (m.Success) {
        GroupCollection gc = m.Groups;
        if (gc.Count > 1) {
          pdu = gc[2].ToString();
          hasMessage = true;
        }
      }
      return hasMessage;
    }
  }
}
