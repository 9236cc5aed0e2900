/*
 * Serial link to the modem that sends AT commands and waits for their result codes. SendAT writes
 * each command through SendData, then blocks on an event. The port's DataReceived handler appends
 * incoming text to a shared buffer and sets that event once ResponseIsCompleted finds a result
 * code. The buffer and the result value are shared by the sender thread and the port's receive
 * thread, and are guarded by locking the buffer. Connect must run first, because it opens the
 * port, sets the line ending the parser matches on and subscribes the receive handler.
 */
using log4net;
using GarmeNia;
using GarmeNia.Util;
using PridaRa.Config;
using BrireRex.Drivers.GsmModem.Utils;
using BrireRex.Log;
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace BrireRex.Drivers.GsmModem
{
  internal class SerialPortCommunicator
  {
    /// <summary>
    /// A single SerialPort instance is reused; Connect reconfigures it and reopens it.
    /// </summary>
    private SerialPort portCom;
    private ILog logger;
    private StringBuilder responseBuffer;
    /// <summary>
    /// Last result code parsed by ResponseIsCompleted; SendData resets it to Unknown before each
    /// write.
    /// </summary>
    private GsmModemRespResult responseResult;
    private object locker;
    /// <summary>
    /// Set by OnDataReceived when a complete reply arrives and reset by SendAT before each wait.
    /// </summary>
    private ManualResetEvent responeseACK;
    private bool underProcessing;

    public event EventHandler<GenericEventArgs<string>> DataReceived;
    public string NewLine { get; private set; }
    public SerialPortCommunicator(ILog logger)
    {
      this.locker = new object();
      this.responseBuffer = new StringBuilder();
      this.responeseACK = new ManualResetEvent(false);
      this.logger = logger;
      this.portCom = new SerialPort();
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Open the serial port with the given settings.
    /// </summary>
    /// <param name="portSettings">Settings of the serial port</param>
    /// <returns>Port is open</returns>
    public bool Connect(SerialPortSettings portSettings)
    {
      // Any exception from the settings or from Open is logged and reported as false, leaving the
      // port closed.
      try
      {
        ResetReceivedBuffer();
        if (portCom.IsOpen)
        {
          // The port must be closed here, because most settings cannot be changed while it is
          // open.
          portCom.Close();
        }
        portCom.PortName = portSettings.PortName;
        portCom.BaudRate = portSettings.BaudRate;
        portCom.DataBits = portSettings.DataBits;
        portCom.Parity = portSettings.Parity;
        portCom.Handshake = portSettings.FlowControl;
        portCom.StopBits = portSettings.StopBits;
        // Timeouts are in milliseconds: 1000 normally, 3000 when the settings mark the modem as
        // slow.
        portCom.ReadTimeout = 1000;
        portCom.WriteTimeout = 1000;
        if (portSettings.SlowModem)
        {
          portCom.ReadTimeout = 3000;
          portCom.WriteTimeout = 3000;
        }
        portCom.DtrEnable = true;
        // ResponseIsCompleted looks for result codes that follow this exact "\r\n" sequence, so
        // changing it changes what counts as a reply.
        portCom.NewLine = "\r\n";
        this.NewLine = portCom.NewLine;
        portCom.ReadBufferSize = 4096;
        portCom.WriteBufferSize = 4096;
        portCom.Open();
        // The handler is removed before it is added, so repeated calls to Connect leave exactly
        // one subscription.
        portCom.DataReceived -= new SerialDataReceivedEventHandler(portCom_DataReceived);
        portCom.DataReceived += new SerialDataReceivedEventHandler(portCom_DataReceived);
        underProcessing = false;
        return portCom.IsOpen;
      }
      catch (Exception ex)
      {
        underProcessing = false;
        ILogEx.LogWithCode(logger, LogCodes.ErrorConnectSerialPort, ex.Message);
        return false;
      }
    }

    //---------------------------------------------------------------------
    /// <summary>
    /// Disconect from serial port.
    /// </summary>
    /// <returns>disconect successfull</returns>
    public bool Disconnect()
    {
      try
      {
        // The buffer is cleared on both paths so a later connection never sees stale text.
        this.portCom.Close();
        ResetReceivedBuffer();
        return true;
      }
      catch (Exception)
      {
        ResetReceivedBuffer();
        return false;
      }
    }


    //---------------------------------------------------------------------
    /// <summary>
    /// Send at command using serial port data. Wait for answers.
    /// Response is out parameter.
    /// </summary>
    /// <param name="ATCommand">AT command to send</param>
    /// <param name="resp">Response from port</param>
    /// <returns>Command send and receive response successfull</returns>
    public bool SendAT(ATCommandHelper ATCommand, out GsmModemResponse resp)
    {
      // The lock serializes whole exchanges, so two callers never interleave commands or read each
      // other's replies.
      lock (locker)
      {
        resp = new GsmModemResponse();
        string atcommand;
        // A helper can hold several commands, for example a send command followed by its PDU body,
        // and they are sent in order.
        while (ATCommand.GetCommand(out atcommand))
        {
          ILogEx.LogWithCode(logger, LogCodes.DebugPduOutgoing, atcommand);
          if (SendData(atcommand))
          {
            responeseACK.Reset();
            // The wait is capped at 5 s. If the wait times out with partial text in the buffer,
            // the call still returns true, with result Unknown.
            responeseACK.WaitOne(5000);//Timeout 5000ms
            //Prevent when sended few ATCommand.
            lock (responseBuffer)
            if (responseBuffer.Length > 0)
            {
              // A ">" prompt means the modem expects the next part, such as the PDU body, so the
              // prompt is logged and discarded and the loop sends the next command.
              if (responseResult == GsmModemRespResult.Line)
              {
                responseResult = GsmModemRespResult.Unknown;
                ILogEx.LogWithCode(logger, LogCodes.DebugPduIncoming, responseBuffer.ToString());
                responseBuffer.Clear();
                continue;
              }
              // Any result other than a prompt ends the call at once, even if the helper still
              // holds commands.
              resp.ResponseData = responseBuffer.ToString();
              resp.RespResult = responseResult;
              responseBuffer.Clear();
              ILogEx.LogWithCode(logger, LogCodes.DebugPduIncoming, resp.ResponseData);
              return true;
            }
            else //Respond timeout
            {
              resp.RespResult = GsmModemRespResult.TimeOut;
              return false;
            }
          }
        }
        // This is reached when the helper runs out of commands without a final reply, or when
        // SendData fails for every command.
        return false;
      }
    }

    /// <summary>
    /// Send AT command to port.
    /// </summary>
    /// <param name="ATcommand">Command to send</param>
    /// <returns>Sending successfull</returns>
    private bool SendData(string ATcommand)
    {
      try
      {
        // Clearing before the write ensures that a late reply to an earlier command is not taken
        // as this command's answer.
        lock (responseBuffer)
        {
          responseBuffer.Clear();
          responseResult = GsmModemRespResult.Unknown;
        }
        bool splitcommand = true;
        // Only "\r" is appended, not the port's "\r\n" line ending.
        string message = ATcommand + "\r";
        if (splitcommand)
        {
          //Old US Robotics Fax modems cannot handle faster characters
          //arriving on their serial ports.
          //Code here emulates human input speed to AT port by
          //sending command in several small blocks with,
          //a small pause between writings.
          Thread.Sleep(500); //wait for quite on the serial port.
          // Example: a 20-character message goes out as 8 characters, then 8, then the remaining
          // 4; a 9-character one goes out as 8, then 1.
          int blockLength = 8; //HW FIFO size.
          int dataToSend = message.Length;
          int startOfBlocks = 0;
          while (dataToSend > (blockLength - 1))
          {
            string block = message.Substring(startOfBlocks, blockLength);
            portCom.Write(block);
            //Nap for 50ms.
            Thread.Sleep(50);
            startOfBlocks += blockLength;
            dataToSend = message.Length - startOfBlocks;
            // This clamp only affects the loop test; every block inside the loop is written at
            // full blockLength.
            if (dataToSend > blockLength)
            {
              dataToSend = blockLength;
            }
          }
          if (dataToSend > 0)
          {
            try
            {
              portCom.Write(message.Substring(startOfBlocks, dataToSend));
            }
            catch (Exception ex)
            {
              ILogEx.LogWithCode(logger, LogCodes.ErrorWriteSerialPort, ex.Message);
              return false;
            }
          }
        }
        else
        {
          try
          {
            portCom.Write(message);
            return true;
          }
          catch (Exception ex)
          {
            ILogEx.LogWithCode(logger, LogCodes.ErrorWriteSerialPort, ex.Message);
            return false;
          }
          catch
          {
            return false;
          }
        }

      }
      catch (Exception)
      {
        return false;
      }
      // Success means only that every block was written, not that the modem answered.
      return true;
    }

   
    /// <summary>
    /// Runs on the port's receive thread. ReadExisting takes whatever has arrived so far, which can
    /// be part of a reply.
    /// </summary>
    private void portCom_DataReceived(object sender, SerialDataReceivedEventArgs e)
    {
      try
      {
        string text = portCom.ReadExisting();
        lock (this.responseBuffer)
        {
          this.responseBuffer.Append(text);
          // The whole buffered reply is checked, so a result code split across two reads is still
          // detected.
          if (ResponseIsCompleted(this.responseBuffer.ToString()))
          {
            string resp = this.responseBuffer.ToString();
            OnDataReceived(resp);
          }
        }
      }
      catch (Exception)
      {
      }
      catch
      {
      }

    }

    /// <summary>
    /// Only the event is set; the DataReceived event declared on this class is not raised here.
    /// </summary>
    private void OnDataReceived(string data)
    {
      responeseACK.Set();
    }

    /// <summary>
    /// The first match in this order sets the result, so a buffer holding both "ERROR" and "OK" is
    /// reported as Error. Each code must follow the NewLine sequence; for example "\r\nOK\r\n"
    /// matches Ok, but a bare "OK" at the start of the buffer does not.
    /// </summary>
    private bool ResponseIsCompleted(string data)
    {
      try
      {
        if (data.IndexOf(portCom.NewLine + "+CMS ERROR") > -1)
        {
          this.responseResult = GsmModemRespResult.CMSError;
          return true;
          //response contains an error result, or the expected answer
        }
        else if (data.IndexOf(portCom.NewLine + "ERROR") > -1)
        {
          this.responseResult = GsmModemRespResult.Error;
          return true;
        }
        else if (data.IndexOf(portCom.NewLine + "OK") > -1)
        {
          this.responseResult = GsmModemRespResult.Ok;
          return true;
        }
        else if (data.IndexOf(portCom.NewLine + ">") > -1)
        {
          this.responseResult = GsmModemRespResult.Line;
          return true;
        }
        else if (data.IndexOf(portCom.NewLine + "CONNECT") > -1)
        {
          this.responseResult = GsmModemRespResult.Connect;
          return true;
        }
        else if (data.IndexOf(portCom.NewLine + "BUSY") > -1)
        {
          this.responseResult = GsmModemRespResult.Busy;
          return true;
        }
        else if (data.IndexOf(portCom.NewLine + "NO CARRIER") > -1)
        {
          this.responseResult = GsmModemRespResult.NoCarrier;
          return true;
        }
        else
        {
          this.responseResult = GsmModemRespResult.Unknown;
          return false;
        }
      }
      catch
      {
        // An exception empties the buffer but still reports completion. The waiting sender is
        // released, finds nothing and treats it as a timeout.
        this.responseBuffer.Clear();
        return true;
      }
    }

    private void ResetReceivedBuffer()
    {
      // The buffer is cleared under the exchange lock, so a reset cannot run in the middle of a
      // SendAT call.
      lock (locker)
      {
        this.responseBuffer.Clear();
      }
    }
  }
}
