/*
 * Polls a GSM modem's message storages in turn, turning each stored SMS into an Envelope raised
 * through EnvelopeReceived and then deleting it from the modem. When the current storage's message
 * count is zero, each ReadMessage call first selects that storage with a preferred-memory command
 * and takes its count and capacity from the reply. It then either lists the whole storage at once
 * or reads one storage position per call. StepNextStorage moves round-robin through the storage
 * commands and zeroes the counters, so the next call selects a storage afresh. The counters are
 * plain fields carried between calls, so calls are expected one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using VeltaBex.Message.SMS;
using GarmeNia;
using GarmeNia.Util;
using BrireRex.Drivers.GsmModem.Utils;
using BrireRex.Log;
using BrireRex.SmsProtocols.Gsm.Pdus;
using PridaRa.Config;


namespace BrireRex.Drivers.GsmModem
{
	class GsmModemMemoryReader
	{
		ILog logger;
		List<string> msgStores;
		SerialPortCommunicator communicator;
		/// <summary>
		/// Index into msgStores of the storage being read; it wraps to 0 after the last one.
		/// </summary>
		int curStoreIndex;
		/// <summary>
		/// Messages still unread in the current storage; 0 means the storage is selected again on
		/// the next ReadMessage call.
		/// </summary>
		int curStoreMsgCount;
		/// <summary>
		/// Capacity reported for the current storage, which bounds the position scan in
		/// ReadWithCMGR.
		/// </summary>
		int curStoreCapacity;
		/// <summary>
		/// Next storage position ReadWithCMGR reads; it is kept between calls so each call moves on
		/// by one position.
		/// </summary>
		int memPosForCmgr;
		ConfigGSMModemDriver config;
		GsmEnvelopeFactory envelopeFactory;

		public event EventHandler<GenericEventArgs<Envelope>> EnvelopeReceived;


		/// <summary>
		/// The counters start at zero, so the first ReadMessage call selects the storage at index
		/// 0.
		/// </summary>
		public GsmModemMemoryReader(DriverGsmModem driver)
		{
			this.logger = driver.Logger;
			this.msgStores = driver.CPMScommands;
			this.communicator = driver.communicator;
			this.curStoreIndex = 0;
			this.memPosForCmgr = 0;
			this.envelopeFactory = new GsmEnvelopeFactory(this.logger);
			this.config = (ConfigGSMModemDriver)driver.GetConfig();
		}

		public void ReadMessage()
		{
			// With the CMT receive method nothing is polled from the storages.
			if (this.config.ReceiveMethod.ToUpper() == "CMT")
				return;

			if (msgStores.Count > 0)
			{
				if (this.curStoreMsgCount == 0) //end of reading current mem storage
				{
					// first reading on the storage
					GsmModemResponse resp;
					string prefMemCommand = this.msgStores[this.curStoreIndex];

					this.communicator.SendAT(ATCommandFactory.CreateSetPreferredMemoryAT(prefMemCommand), out resp);

					// A reply containing '>' is followed by the command-end AT, so the result
					// checked below belongs to that second command.
					if (resp.ResponseData.Contains(">"))
					{
						this.communicator.SendAT(ATCommandFactory.CreateCommandEndAT(), out resp);
					}


					// If the reply is not OK the count stays 0, so ReadCurrentStorage below steps
					// to the next storage without reading.
					if (resp.RespResult == GsmModemRespResult.Ok)
					{
						GsmModemMsgParser.ParseCPMS(resp.ResponseData, out this.curStoreMsgCount, out this.curStoreCapacity);
					}
				}

				// after getting the initial status of the storages
				ReadCurrentStorage();
			}

		}

		/// <summary>
		/// Reads the messages of the current storage.
		/// </summary>
		/// <remarks>
		/// Steps to the next storage if the current one holds no message.
		/// </remarks>
		void ReadCurrentStorage()
		{
			ILogEx.LogWithCode(logger, LogCodes.DebugCurrentGsmMemory, msgStores[this.curStoreIndex]);

			if (this.curStoreMsgCount > 0)
			{
				if (this.config.ReceiveMethod.ToUpper() == "CMGL")
				{
					ReadWithCMGL();
				}
				else
				{
					ReadWithCMGR();
				}
			}
			else
			{
				StepNextStorage();
			}
		}

		/// <remarks>
		/// read all messages of the current storage and delete the mesages processed
		/// </remarks>
		void ReadWithCMGL()
		{
			GsmModemResponse resp;


			// In text mode the parser fills four parallel lists indexed together by i; each
			// message is raised and then deleted by its parsed position.
			if (this.config.NoPduMode)
			{
				this.communicator.SendAT(ATCommandFactory.CreateListMessageTextModeAT(), out resp);

				List<string> textMessages;
				List<string> senders;
				List<DateTime> dates;
				List<string> positions;

				if (resp.RespResult == GsmModemRespResult.Ok
					&& GsmModemMsgParser.ParseCMGLText(resp.ResponseData, out textMessages, out senders, out dates, out positions))
				{
					for (int i = 0; i < textMessages.Count; i++)
					{
						EnvelopeSMSText env = new EnvelopeSMSText();
						env.SentTime = dates[i];
						env.ReceivedTime = DateTime.Now;
						env.MessageData = textMessages[i];
						env.Originator = senders[i];
						env.Recipient = this.config.PhoneNumber;

						OnEnvelopeReceived(env);
						DeleteMessageFromStorage(int.Parse(positions[i]));
					}
				}
			}
			else
			{

				// PDU mode sends the list command twice, with arguments 0 and 1, and handles each
				// listing in turn.
				for (int i = 0; i < 2; i++)
				{
					this.communicator.SendAT(ATCommandFactory.CreateListMessagePDUModeAT(i), out resp);

					List<string> pduMessages;
					List<string> positions;

					if (resp.RespResult == GsmModemRespResult.Ok
						&& GsmModemMsgParser.ParseCMGL(resp.ResponseData, out pduMessages, out positions))
					{
						for (int k = 0; k < pduMessages.Count; k++)
						{
							SMSPdu pdu = IncomingSmsPduProvider.DecodeIncoming(pduMessages[k]);

							if (pdu is SmsPduDeliver || pdu is SmsPduStatusReport)
							{
								Envelope env = this.envelopeFactory.GetEnvelopeFromPdu(pdu);
								if (env != null)
								{
									OnEnvelopeReceived(env);
								}
							}
							else
							{
								ILogEx.LogWithCode(logger, LogCodes.WarnGsmNotSupportedIncomingPdu);
							}

							// Every listed PDU is deleted, including ones that are neither deliver
							// nor status report and therefore raise no envelope.
							DeleteMessageFromStorage(int.Parse(positions[k]));
						}
					}
				}
			}
			// Listing handles the whole storage in one call, so it moves on however many messages
			// were found.
			StepNextStorage();
		}

		/// <summary>
		/// Reads all message from the current memory index one by one.
		/// </summary>
		/// <remarks>
		/// Required for certain modems.
		/// </remarks>
		void ReadWithCMGR()
		{
			GsmModemResponse resp;
			// Reads the single position memPosForCmgr; a '>' reply gets the command-end AT and one
			// retry of the same read.
			this.communicator.SendAT(ATCommandFactory.CreateReadMessageAT(this.memPosForCmgr), out resp);

			if (resp.ResponseData.Contains(">"))
			{
				this.communicator.SendAT(ATCommandFactory.CreateCommandEndAT(), out resp);
				this.communicator.SendAT(ATCommandFactory.CreateReadMessageAT(this.memPosForCmgr), out resp);
			}

			if (resp.RespResult == GsmModemRespResult.Ok)
			{
				if (this.config.NoPduMode)
				{
					string text;
					string phoneNumber;
					DateTime date;

					if (GsmModemMsgParser.ParsCMGRinTextMode(resp.ResponseData, out text, out phoneNumber, out date))
					{
						EnvelopeSMSText env = new EnvelopeSMSText();
						env.SentTime = date;
						env.ReceivedTime = DateTime.Now;
						env.MessageData = text;
						env.Originator = phoneNumber;
						env.Recipient = this.config.PhoneNumber;

						// The count drops before the event is raised, so the storage is left as
						// soon as its last counted message has been read.
						this.curStoreMsgCount--;
						OnEnvelopeReceived(env);
						this.DeleteMessageFromStorage(this.memPosForCmgr);

						// Returning here skips the position increment below and restarts the scan
						// at 0 for the next storage.
						if (this.curStoreMsgCount <= 0) // all message(s) of current storage read
						{
							StepNextStorage(); // step to the next storage
							this.memPosForCmgr = 0; // reset inner index
							return;
						}

					}

				}
				else
				{
					string pdu;

					if (GsmModemMsgParser.ParseCMGR(resp.ResponseData, out pdu))
					{
						ILogEx.LogWithCode(logger, LogCodes.DebugPduIncoming, pdu);

						// On this path status reports are only logged, but they are still counted
						// and deleted like delivered messages.
						this.curStoreMsgCount--;
						SMSPdu messagePdu = IncomingSmsPduProvider.DecodeIncoming(pdu);

						if (messagePdu is SmsPduDeliver)
						{
							SmsPduDeliver pdud = (SmsPduDeliver)messagePdu;
							Envelope env = this.envelopeFactory.GetEnvelopeFromPdu(pdud);
							if (env != null)
							{
								OnEnvelopeReceived(env);
							}

						}
						else if (messagePdu is SmsPduStatusReport)
						{
							SmsPduStatusReport pdust = (SmsPduStatusReport)messagePdu;
							ILogEx.LogWithCode(logger, LogCodes.DebugGsmStatusReportPduReceived, pdust.RecipientAddress);
						}
						else
						{
							ILogEx.LogWithCode(logger, LogCodes.WarnGsmNotSupportedIncomingPdu);
						}

						this.DeleteMessageFromStorage(this.memPosForCmgr);

						if (this.curStoreMsgCount <= 0) // all message(s) of current storage read
						{
							StepNextStorage(); // step to the next storage
							this.memPosForCmgr = 0; // reset inner index
							return;
						}
					}
				}
			}

			// Reached after empty positions, failed reads and messages read while more remain, so
			// each call advances one position.
			memPosForCmgr++;

			// Positions 0 through the capacity are tried: with capacity 10, the call that reads
			// position 10 raises the index to 11, and the scan restarts at the next storage.
			if (memPosForCmgr > curStoreCapacity) // a limit not to scan through all
			{
				this.memPosForCmgr = 0;
				StepNextStorage();
			}


		}

		/// <summary>
		/// Preps for reading the next storage
		/// </summary>
		/// <remarks>
		/// Resets the counters for the next storage.
		/// </remarks>
		void StepNextStorage()
		{
			// With three storages the index goes 0, 1, 2, 0; zeroing the count and capacity makes
			// the next ReadMessage send the preferred-memory command again.
			this.curStoreIndex = (this.curStoreIndex < this.msgStores.Count - 1 ? this.curStoreIndex + 1 : 0);
			this.curStoreMsgCount = 0;
			this.curStoreCapacity = 0;
		}



		/// <summary>
		/// Deletes the message read from the internal storage.
		/// </summary>
		/// <param name="position">position of message to delete</param>
		private void DeleteMessageFromStorage(int position)
		{
			// A non-OK delete reply is logged with its position; any exception from sending is
			// caught, so the reading loop continues.
			try
			{
				GsmModemResponse resp;

				this.communicator.SendAT(ATCommandFactory.CreateDeleteMessage(position), out resp);

				if (resp.RespResult != GsmModemRespResult.Ok)
				{
					ILogEx.LogWithCode(logger, LogCodes.ErrorDeleteMessageFromModemstorage, position);
				}
			}
			catch (Exception)
			{
				
			}
		}

		void OnEnvelopeReceived(Envelope env)
		{
			// Copying the delegate to a local first means a handler removed between the null check
			// and the call cannot cause a null invocation.
			EventHandler<GenericEventArgs<Envelope>> evt = EnvelopeReceived;

			if (evt != null)
				evt(this, new GenericEventArgs<Envelope>(env));
		}
	}
}
