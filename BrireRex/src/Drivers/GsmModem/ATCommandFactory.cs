using BrireRex.SmsProtocols.Gsm.Pdus;
using System;
using System.Collections.Generic;
namespace BrireRex.Drivers.GsmModem
{
  //---------------------------------------------------------------------------------
  /// <summary>
  /// Factory class for basic AT commands
  /// </summary>
  public class ATCommandFactory
  {
    /// <summary>
    /// Bare attention command; the modem answers OK when it is alive and listening on the port.
    /// </summary>
    private const string AT = "AT";

    public static string CreateCheckRegistrationCommand()
    {
      return "AT+CREG?";
    }


    //-------------------------------------------------------------------------------
    /// <summary>Create the next command for an initialisation sequence</summary>
    /// <returns>the next command string</returns>
    public static ATCommandHelper CreateDefaultInitCommand()
    {
      // The initialisation sequence holds only the bare AT check, so a reply of OK is all it
      // confirms.
      var helper = new ATCommandHelper();
      helper.AddCommand(ATCommandFactory.AT);
      return helper;
    }
    //-------------------------------------------------------------------------------
    /// <summary>Creates a simple AT command</summary>
    /// <returns>The command to give to the open port</returns>
    public static ATCommandHelper CreateSimpleAT(string wholeATcommand)
    {
      var helper = new ATCommandHelper();
      helper.AddCommand(wholeATcommand);
      return helper;
    }
    //---------------------------------------------------------------------------------
    /// <summary>
    /// return AT command string for given PIN
    /// </summary>
    public static ATCommandHelper CreateEnterPinCodeAT(string pinCode)
    {
      var helper = new ATCommandHelper();
      // The PIN is appended without quotes or checks, so an empty PIN sends "AT+CPIN=" as it
      // stands.
      helper.AddCommand("AT+CPIN=" + pinCode);
      return helper;
    }
    //---------------------------------------------------------------------------------
    /// <summary>
    /// create AT command for check PIN code status
    /// </summary>
    public static ATCommandHelper CreateCheckPinCodeStatusAT()
    {
      var helper = new ATCommandHelper();
      helper.AddCommand("AT+CPIN?");
      return helper;
    }
    //---------------------------------------------------------------------------------
    /// <summary>
    /// return AT command string for check executing or preffered memory command (AT+CPMS=?)
    /// </summary>
    public static ATCommandHelper CreateCheckPreferredMemoryAT()
    {
      var helper = new ATCommandHelper();
      helper.AddCommand("AT+CPMS=?");
      return helper;
    }
    //---------------------------------------------------------------------------------
    /// <summary>
    /// return AT command string for preffered memory command (AT+CPMS)
    /// </summary>
    public static ATCommandHelper CreateSetPreferredMemoryAT(string memory)
    {
      var helper = new ATCommandHelper();
      // The memory name is wrapped in double quotes, so the caller passes it without quotes, e.g.
      // SM gives AT+CPMS="SM".
      helper.AddCommand("AT+CPMS=\"" + memory + "\"");
      return helper;
    }
    //---------------------------------------------------------------------------------
    /// <summary>
    /// return AT command string for check executing or mesage indication command (AT+CNMI)
    /// </summary>
    public static ATCommandHelper CreateCheckNewMsgIndicationAT()
    {
      var helper = new ATCommandHelper();
      helper.AddCommand("AT+CNMI=?");
      return helper;
    }
    //---------------------------------------------------------------------------------
    /// <summary>
    /// return AT command string for message indication command (AT+CNMI)
    /// </summary>
    public static ATCommandHelper CreateSetNewMsgIndicationAT(string cnmi)
    {
      var helper = new ATCommandHelper();
      // The cnmi argument is appended unquoted and must already be the full comma-separated
      // parameter list.
      helper.AddCommand("AT+CNMI=" + cnmi);
      return helper;
    }
    //-------------------------------------------------------------------------------
    /// <summary>
    /// Create AT+CSCA? command
    /// </summary>
    public static ATCommandHelper CreateCheckServiceCenterAddressAT()
    {
      var helper = new ATCommandHelper();
      helper.AddCommand("AT+CSCA?");
      return helper;
    }
    //-------------------------------------------------------------------------------
    /// <summary>
    /// Create AT+CSCA=\"{scaddress}\" command from given service center address
    /// </summary>
    /// <param name="scaddress">service center address for setup.</param>
    public static ATCommandHelper CreateSetServiceCenterAddressAT(string scaddress)
    {
      var helper = new ATCommandHelper();
      // The address is quoted here, so a caller that passes it already quoted ends up with doubled
      // quotes.
      helper.AddCommand("AT+CSCA=\"" + scaddress + "\"");
      return helper;
    }
    //-------------------------------------------------------------------------------
    /// <summary>
    /// return command that ends the message input (ctrl-Z)
    /// </summary>
    public static ATCommandHelper CreateCommandEndAT()
    {
      var helper = new ATCommandHelper();
      // Character 26 is ctrl-Z, which ends message input in send mode and starts the send.
      helper.AddCommand(((char)26).ToString());
      return helper;
    }
    //-------------------------------------------------------------------------------
    /// <summary>
    /// return command that aborts the message input (ESC)
    /// </summary>
    public static ATCommandHelper CreateCommandAbort()
    {
      var helper = new ATCommandHelper();
      // Character 27 is ESC, which abandons message input without sending.
      helper.AddCommand(((char)27).ToString());
      return helper;
    }
    //-------------------------------------------------------------------------------
    /// <summary>
    /// return send sms commands in PDU mode
    /// </summary>
    /// <returns>
    /// AT+{sendMethod}=<pdu_length>
    ///    <PDU>ctrl-Z
    /// </returns>
    public static ATCommandHelper CreateSendMsgPduAT(string sendMethod, int pduDlength, string pdu)

    {
      var helper = new ATCommandHelper();
      // Two commands make one send: the length line, then the body. The communicator treats the
      // ">" prompt after the first as a reason to go on to the second instead of returning.
      helper.AddCommand(string.Format("AT+{0}={1}{2}", sendMethod, pduDlength, (char)13));
      // The PDU body is terminated by ctrl-Z; SendData also appends a carriage return after it.
      helper.AddCommand(pdu + (char)26);
      return helper;
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// return send sms commands in PDU mode for each given pdu
    /// </summary>
    /// <returns>
    /// AT+{sendMethod}=<pdu_length>
    ///    <PDU>ctrl-Z
    /// </returns>
    public static ATCommandHelper CreateSendMsgPduAT(string sendMethod, List<SMSPdu> pdus)

    {
      var helper = new ATCommandHelper();
      // Each PDU adds its own length and body pair, so a multipart message is sent as consecutive
      // submissions in list order. An empty list gives a helper with no commands.
      foreach (SMSPdu pdu in pdus)
      {
        helper.AddCommand(string.Format(
          "AT+{0}={1}{2}",
          sendMethod,
          pdu.PduDataLength,
          (char)13));
        helper.AddCommand(pdu.ToString() + (char)26);
      }
      return helper;
    }
    //-------------------------------------------------------------------------------
    /// <summary>
    /// return send sms message in txt mode using AT command
    /// </summary>
    /// <param name="smstext">text of sms message</param>
    /// <returns>AT command string</returns>
    public static ATCommandHelper CreateSendMsgTextAT(string sendMethod, string destinatitonAddr, string smstext)
    {
      var helper = new ATCommandHelper();
      // In text mode the destination is quoted and the body follows the prompt, ended by ctrl-Z.
      helper.AddCommand(string.Format("AT+{0}=\"{1}\"{2}", sendMethod, destinatitonAddr, (char)13));
      helper.AddCommand(smstext + (char)26);
      return helper;
    }
    //-------------------------------------------------------------------------------
    public static ATCommandHelper CreateListMessageTextModeAT()
    {
      var helper = new ATCommandHelper();
      helper.AddCommand("AT+CMGL=\"ALL\"");
      return helper;

    }
    //-------------------------------------------------------------------------------
    /// <summary>
    /// Create AT command listing messages in PDU mode
    /// </summary>
    /// <param name="msgStatus">0: Unread Received SMS
    ///                    1: Read Received SMS
    ///                    2: Unsent SMS
    ///                    3: Sent SMS
    ///                    4: All</param>
    public static ATCommandHelper CreateListMessagePDUModeAT(int msgStatus)
    {
      var helper = new ATCommandHelper();
      // msgStatus is formatted as an integer, e.g. 4 gives AT+CMGL=4 to list every stored message.
      helper.AddCommand(String.Format("AT+CMGL={0}", msgStatus));
      return helper;
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// Create AT Read specified message
    /// </summary>
    public static ATCommandHelper CreateReadMessageAT(int memPosForCmgr)
    {
      var helper = new ATCommandHelper();
      // The position is the index in modem memory used by AT+CMGR, the same kind of value the
      // delete command takes.
      helper.AddCommand(String.Format("AT+CMGR={0}", memPosForCmgr));
      return helper;
    }

    //-------------------------------------------------------------------------------
    internal static ATCommandHelper CreateDeleteMessage(int position)
    {
      var helper = new ATCommandHelper();
      helper.AddCommand(String.Format("AT+CMGD={0}", (position)));
      return helper;
    }

  }
}
