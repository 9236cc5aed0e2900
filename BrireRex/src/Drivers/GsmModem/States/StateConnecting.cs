namespace BrireRex.Drivers.GsmModem.States
{
    using System;
    using System.Threading.Tasks;
    using BrireRex.Drivers.GsmModem.Utils;
    using BrireRex.Log;
    using GarmeNia.Log;
    using GarmeNia;    
    using System.Threading;
    using BrireRex.Drivers.Common;

    /// <summary>
    /// Runs the modem setup sequence on a background task. It ends in Connected, or in NoConnection
    /// on failure or cancel.
    /// </summary>
    internal class StateConnecting : StateBaseGsmModem
    {
        private CancellationTokenSource tokenSource;

        private CancellationToken token;

        public StateConnecting(DriverGsmModem gsmDriver) : base(gsmDriver)
        {
            this.stateString = DriverStateBase.StateConnecting;            
        }

        internal void ConnectToGsm()
        {
            Task.Factory.StartNew(() =>
            {
                // The token source is created inside the task, so a Disconnect that comes before
                // this line finds it null and cannot cancel.
                tokenSource = new CancellationTokenSource();
                token = tokenSource.Token;

                // check if the port is currently used by someone else (without opening the port i mean)
                if (!ModemDetector.PortIsAvailable(this.CurrentConfig.PortSettings.PortName))
                {
                    // port not available
                    Logger.LogWithCode(LogCodes.InfoGsmModemNotAvailable, this.CurrentConfig.PortSettings.PortName);
                    // The port is checked before opening it. If it is busy, the driver goes to
                    // NoConnection without touching it.
                    ChangeState(new StateNoConnection(this.Driver));
                    return;
                }

                Logger.LogWithCode(LogCodes.InfoGsmModemConnectingTo, this.CurrentConfig.PortSettings.PortName);

                if (!Communicator.Connect(this.CurrentConfig.PortSettings))
                {
                    ChangeState(new StateNoConnection(this.Driver));
                    return;
                }

                // The PIN must be cleared before the network and SMS commands, which can fail
                // while the SIM is locked.
                if (!ValidatePINStatus())
                {
                    ChangeState(new StateNoConnection(this.Driver));
                    this.Communicator.Disconnect();
                    return;
                }
                // A cancel between steps moves to NoConnection and closes the port. Every later
                // step is guarded the same way.
                if (this.CheckHasItCancelled())
                    return;

                // CheckHasItCancelled just returned false, so this test is reached only if cancel
                // lands in between. In that case the port is closed too.
                if (token.IsCancellationRequested)
                {
                    ChangeState(new StateNoConnection(this.Driver));
                    this.Communicator.Disconnect();
                    return;
                }

                if (this.CheckHasItCancelled())
                    return;

                if (!CheckNetworkRegistration()) 
                {
                    ChangeState(new StateNoConnection(this.Driver));
                    this.Communicator.Disconnect();
                    return;
                }

                if (this.CheckHasItCancelled())
                    return;

                if (!OperatorSelection())
                {
                    ChangeState(new StateNoConnection(this.Driver));
                    this.Communicator.Disconnect();
                    return;
                }

                if (this.CheckHasItCancelled())
                    return;

                // The boolean results of these setup steps are ignored, so a failed step does not
                // stop the connection.
                this.InitSendingSMSMode(); // select PDU or Text Mode

                if (this.CheckHasItCancelled())
                    return;

                this.SetPreferredMemory(); // select store memory

                if (this.CheckHasItCancelled())
                    return;

                this.ConfigureNewMessageIndication();

                if (this.CheckHasItCancelled())
                    return;

                this.SelectMsgHandlingMode();

                if (this.CheckHasItCancelled())
                    return;

                // SMSC handling runs last and may rewrite the config and ask for a save.
                this.CheckAndCorrectSMSCNumber();

                if (this.CheckHasItCancelled())
                    return;

                // we left the com port opened (!) in case we ought to iterate and force read the messages remaining from LGs old phones        
                ChangeState(new StateConnected(this.Driver));

            }); //Task.Factory
        }

        private bool CheckHasItCancelled()
        {
            if(this.token.IsCancellationRequested)
            {
                // The state changes before the port is closed. A failure to disconnect is
                // swallowed so the cancel still finishes.
                ChangeState(new StateNoConnection(this.Driver));
                try
                {
                    this.Communicator.Disconnect();
                }
                catch { }
                return true;
            }

            return false;
        }

        internal override void Connect()
        {
            // A connect request is ignored while a connection attempt is already running.
            Logger.LogWithCode(LogCodes.WarnGsmConnectingIngored);
        }

        internal override void Disconnect()
        {
            Logger.LogWithCode(LogCodes.InfoGsmConnectingCanceled);
            // This only signals the token. The task stops at its next cancel check, not right
            // away.
            if(this.tokenSource!=null)
                this.tokenSource.Cancel();
        }

        internal override bool AutodetectSerialPort(string portName)
        {
            Logger.LogWithCode(ILogEx.GetLogMessage(LogCodes.InfoGsmAlreadyDetectModem, this.CurrentConfig.PortSettings.PortName));
            this.ModemDetector.AddToDetectionLog(ILogEx.GetLogMessage(LogCodes.InfoGsmAlreadyDetectModem, this.CurrentConfig.PortSettings.PortName));
            return base.AutodetectSerialPort(portName);
        }

        internal override void SendAt(string command)
        {
            GsmModemResponse response;
            // The response is discarded.
            Communicator.SendAT(ATCommandFactory.CreateSimpleAT(command), out response);
        }

        /// <summary>
        /// The same as SendSMSMode? However it may be different from the other - think
        /// about sending in general and incoming messages present handling.
        /// </summary>
        private bool InitSendingSMSMode()
        {
            GsmModemResponse response;

            if (this.CurrentConfig.NoPduMode)
            {
                // CMGF=1 selects text mode and CMGF=0 selects PDU mode, chosen by the NoPduMode
                // config flag.
                if (this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CMGF=1"),out response))                    
                {                    
                    Logger.LogWithCode(LogCodes.InfoGsmModemOperationModeText);
                    return true;
                }
            }
            else
            {
                if (this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CMGF=0"), out response))
                {
                    Logger.LogWithCode(LogCodes.InfoGsmModemOperationModePdu);
                    return true;
                }
            }
            Logger.LogWithCode(LogCodes.InfoGsmModemNoResponse, this.CurrentConfig.PortSettings.PortName);
            return false;
        }

        public override void TestMethod(object[] parameters)
        {
            this.SelectMsgHandlingMode();
        }

        /// <summary>
        /// Check PIN code and letting device decide if we shall enter the pin, or if the pin 
        /// entry is not required (automagically unlocked).
        /// Here's the idea - assume we're in the Connecting state (another states may be 
        /// required but *not now*).
        /// </summary>
        private bool ValidatePINStatus()
        {
            GsmModemResponse response;
            string cpinresult;

            if (!Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CPIN?"), out response))
            {
                Logger.LogWithCode(LogCodes.InfoGsmModemNoResponse, this.CurrentConfig.PortSettings.PortName);                
                return false;
            }

            CPINResult pinStatus = GsmModemMsgParser.ParseCPIN(response.ResponseData, out cpinresult);
            // When the SIM does not report READY, the configured PIN is sent. An empty PIN in
            // that case fails the connection.
            if (pinStatus != CPINResult.READY)
            {
                if (!string.IsNullOrEmpty(this.CurrentConfig.PinCode))
                {
                    this.Communicator.SendAT(ATCommandFactory.CreateEnterPinCodeAT(CurrentConfig.PinCode), out response);
                    CPINResult asyncResult = GsmModemMsgParser.ParseCPINEnter(response.ResponseData,out cpinresult);
                    
                    Logger.LogWithCode(LogCodes.InfoGsmModemPinResult, cpinresult);
                    
                    // Only a known result other than READY after entering the PIN counts as
                    // failure, and only when the status query also answers.
                    if ((asyncResult != CPINResult.UNKNOWN 
                        && asyncResult != CPINResult.READY)
                        && this.Communicator.SendAT(ATCommandFactory.CreateCheckPinCodeStatusAT(), out response))
                    {
                        GsmModemMsgParser.ParseCPIN(response.ResponseData, out cpinresult);                        
                        Logger.LogWithCode(LogCodes.InfoGsmModemPinResult, cpinresult);
                        return false;
                    }
                }
                else
                {
                    Logger.LogWithCode(LogCodes.InfoGsmModemPinEmpty);
                    return false;
                }
            }

            Logger.LogWithCode(LogCodes.InfoGsmModemPinResult, cpinresult);
            // Success depends on the order of the CPINResult enum: values at or above PH_SIMPIN
            // pass.
            return pinStatus >= CPINResult.PHSIM;
        }

        /// <summary>
        /// Asks for memory to use and ... and sets gsmModemDriver's fields/properties
        /// accordingly. They are filled only if they are actually unset.
        /// GSM Modem data set fields fill-in.
        /// </summary>
        private void SetPreferredMemory()
        {
            GsmModemResponse response;

            // ask for preffered memory
            this.Communicator.SendAT(ATCommandFactory.CreateCheckPreferredMemoryAT(), out response);

            // receive it and fill-in the _driver.CPMScommands
            this.Driver.CPMScommands = GsmModemMsgParser.ParseCPMSQ(response.ResponseData);

            // set the memory we're going to use            
            this.Communicator.SendAT(ATCommandFactory.CreateSetPreferredMemoryAT(Driver.CPMScommands[0]), out response);

            // parse the result of preffered memory usage
            GsmModemMsgParser.ParseCPMS(response.ResponseData,
                out Driver.messageCount,
                out Driver.memorySize);

            // Reading restarts from memory position 0 on every connect.
            Driver.memoryPos = 0;
            Logger.LogWithCode(LogCodes.InfoGsmModemMessageStores, String.Join(", ", this.Driver.CPMScommands));
        }

        /// <summary>
        /// Configures new message indications (incoming messages)
        /// </summary>
        private void ConfigureNewMessageIndication()
        {
            GsmModemResponse response;
            // get available +CNMI commands (describing new message indications)
            this.Communicator.SendAT(ATCommandFactory.CreateCheckNewMsgIndicationAT(), out response);

            // fill in the config for CNMI commands
            this.Driver.CNMIcommands = GsmModemMsgParser.ParseCNMIQ(response.ResponseData);

            // choose new msg indicator (cmgl or cmt)                        
            string oldMethod = this.CurrentConfig.ReceiveMethod;
            string method = CurrentConfig.ReceiveMethod;
            // GetCNMI may change the receive method when the modem cannot do the requested one.
            // The change is detected below by comparing with the old value.
            string newCNMIcmd = GsmModemMsgParser.GetCNMI(this.Driver.CNMIcommands, ref method);
            this.CurrentConfig.ReceiveMethod = method;

            // set it
            this.Communicator.SendAT(ATCommandFactory.CreateSetNewMsgIndicationAT(newCNMIcmd), out response);
            
            if (oldMethod != CurrentConfig.ReceiveMethod)
                Logger.LogWithCode(LogCodes.InfoGsmModemCMTnotSupported);
        }

        /// <summary>
        /// Selects if which message handling mode shall be used - 
        /// 0 = mobile station (GSM 07.05)
        /// 1 = mobile station (GSM 03.40 and 03.41)
        /// 128-255 = manufacturer specific mode
        /// 
        /// Currently we're using only 0 which is, if it is at all supported, mandatory
        /// according to GSM specs.        
        /// 
        /// </summary>
        private void SelectMsgHandlingMode()
        {
            GsmModemResponse response;
            // get a list of supported commands
            this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CSMS=?"), out response);
            // The CSMS reply is parsed with the CPMS list parser.
            this.Driver.CSMScommands = GsmModemMsgParser.ParseCPMSQ(response.ResponseData);

            // Mode 1 is used only when CMT receiving is configured and the modem supports mode 1.
            // Otherwise mode 0 is used, and CMT falls back to CMGL.
            if(this.Driver.CSMScommands.Contains("1") && CurrentConfig.ReceiveMethod=="CMT")
            {
                this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CSMS=1"), out response);
            }
            else if (CurrentConfig.ReceiveMethod == "CMT")
            {
                this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CSMS=0"), out response);

                this.CurrentConfig.ReceiveMethod = "CMGL";
                Logger.LogWithCode(LogCodes.InfoGsmModemCMTnotSupported);
            }
            else
            {
                this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CSMS=0"), out response);
            }
        }

        /// <summary>
        /// Checks the network registration. If modul is not registered to the network this method return false;
        /// </summary>
        private bool CheckNetworkRegistration()
        {
            GsmModemResponse response;

            // Ensure modem is powered up
            if (CurrentConfig.SendMethod == "CMGC")
            {
                // When AT+CMGC is used, Modem is asked to register to the network first
                this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CFUN=1"), out response);

                // These signal and registration queries only prompt the modem. Their replies are
                // overwritten by the query that follows.
                this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CSQ?"), out response);
                this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CREG?"), out response);
                this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CSQ?"), out response);
            }

            this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+CREG?"), out response);

            // These are standard CREG stat values: 0 means not registered, 1 home, 2 searching, 3
            // denied, 4 unknown, 5 roaming. Cases 0, 2 and 3 fail. Roaming, unknown and parse
            // failure (-1) still pass.
            int isRegistered = GsmModemMsgParser.ParseCREG(response.ResponseData); 
            switch(isRegistered)
            {
                case -1:
                    // @note when CPIN is not READY
                    Logger.LogWithCode(LogCodes.InfoGsmModemRegistrationInfoUnavailable);
                    break;
                case 0:
                    Logger.LogWithCode(LogCodes.InfoGsmModemNotRegisteredToNetwork);
                    return false;
                case 1:
                    Logger.LogWithCode(LogCodes.InfoGsmModemRegisteredToNetwork);
                    break;
                case 2:
                    Logger.LogWithCode(LogCodes.InfoGsmModemRegistering);
                    return false;
                case 3:
                    Logger.LogWithCode(LogCodes.InfoGsmModemNotRegisteredToNetwork);
                    return false;
                case 4:
                    Logger.LogWithCode(LogCodes.InfoGsmModemRegistrationInfoUnavailable);
                    break;
                case 5:
                    Logger.LogWithCode(LogCodes.InfoGsmModemNotRegisteredToNetwork);
                    break;
                default:
                    Logger.LogWithCode(LogCodes.InfoGsmModemRegistrationInfoUnavailable);
                    break;
            }

            return true;
        }

        private bool OperatorSelection()
        {
            GsmModemResponse response;

            // selects numeric operator format
            this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+COPS=3,2"), out response);
            this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+COPS?"), out response);
            string COPS = GsmModemMsgParser.ParseCOPS(response.ResponseData);

            Logger.LogWithCode( LogCodes.InfoGsmModemOperatorSelection, COPS);

            // selects long alphanumeric operator format
            this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+COPS=3,0"), out response);
            this.Communicator.SendAT(ATCommandFactory.CreateSimpleAT("AT+COPS?"), out response);
            string COPS2 = GsmModemMsgParser.ParseCOPS2(response.ResponseData);

            Logger.LogWithCode(LogCodes.InfoGsmModemOperatorSelection, COPS2);
            return true;
        }

        /// <summary>
        /// SMS Service Center Addres is an optative configuration parameter.
        /// Description from Manual Sim900: 
        /// Selects SMS Service Center Address through which mobile originated SMSs are transmitted.
        /// The value of service center address is stored in both RAM and EEPROM, so the last setting will be saved automatically
        /// and it can be restored after re-power.
        /// May be not work with some versions!!
        /// </summary>
        private void CheckAndCorrectSMSCNumber()
        {
            GsmModemResponse response;
            this.Communicator.SendAT(ATCommandFactory.CreateCheckServiceCenterAddressAT(), out response);
            var simSmsc = "";
            simSmsc = GsmModemMsgParser.ParseCSCA(response.ResponseData);            

            Logger.LogWithCode(LogCodes.InfoGsmModemAutodetectSmsCenter, simSmsc);            

            // A difference between SIM and config is resolved in one of three ways. An empty SIM
            // takes the config value. With override on, the config value replaces the SIM's.
            // Otherwise the SIM value is copied into the config and saved.
            if (CurrentConfig.SmsServiceCenterAddress != simSmsc)
            {
                // A null configured address is logged as empty.
                Logger.LogWithCode(LogCodes.InfoGsmModemSimSMSCDifference, simSmsc, CurrentConfig.SmsServiceCenterAddress ?? string.Empty);                

                if(simSmsc=="") // in sim is empty
                {
                    if (string.IsNullOrEmpty(this.CurrentConfig.SmsServiceCenterAddress)) // configured sms is empty
                    {                    
                        Logger.LogWithCode(LogCodes.InfoGsmModemSimAndConfigSMSCEmpty);
                        return;
                    }
                    else // configured sms is NOT empty, so let's set it
                    {                        
                        Logger.LogWithCode(LogCodes.InfoGsmModemSimSMSCEmpty);
                        if (this.Communicator.SendAT(ATCommandFactory.CreateSetServiceCenterAddressAT(CurrentConfig.SmsServiceCenterAddress), out response))
                        {                            
                            Logger.LogWithCode(LogCodes.InfoGsmModemSimSMSCModified, CurrentConfig.SmsServiceCenterAddress);
                            return;
                        }
                    }
                }                                
                else // there's a number in given sim
                {
                    if (CurrentConfig.OverrideSimSMSC) // owerride sim, we'll be using configured number
                    {
                        if (string.IsNullOrEmpty(this.CurrentConfig.SmsServiceCenterAddress))
                        {                        
                            Logger.LogWithCode(LogCodes.InfoGsmModemSimSMSCModificationNotApplicable);
                            return;
                        }

                        if (this.Communicator.SendAT(ATCommandFactory.CreateSetServiceCenterAddressAT(CurrentConfig.SmsServiceCenterAddress), out response))
                        {                            
                            Logger.LogWithCode(LogCodes.InfoGsmModemSimSMSCModified, CurrentConfig.SmsServiceCenterAddress);
                            return;
                        }
                    }
                    else // override config setting for SMSC by sim's value
                    {
                        CurrentConfig.SmsServiceCenterAddress = simSmsc;
                        Driver.RaiseSaveConfigurationRequired();
                        Logger.LogWithCode(LogCodes.InfoGsmModemSimSMSCWillBeUsed, simSmsc);
                        return;
                    }
                }
            }
            else if(CurrentConfig.SmsServiceCenterAddress == "" &&  simSmsc == "")
            {
                Logger.LogWithCode(LogCodes.InfoGsmModemSimAndConfigSMSCEmpty);                
            }
        }

        protected override void ChangeState(DriverStateBase newState)
        {
            // The cast yields null when the new state is not a GSM modem state.
            Driver.CurrentState = newState as StateBaseGsmModem;            
            UnWirefromEvents();
        }
    }
}
