using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GarmeNia.Settings;
using VeltaBex.GartaTor.Factories;
using VeltaBex.GartaTor.Notifications;
using Ozeki.VoIP;
using System.Timers;

namespace VeltaBex.GartaTor.Commands.ApiExtension
{
    /// <summary>
    /// Executes commands in the current API extension call specified between <![CDATA[<InitialCommands></InitialCommands>]]>
    /// nodes, than wait for the user to press DTMF keys. The keys are between <![CDATA[<Inputs></Inputs>]]> nodes, 
    /// the actions to execute when the a key pressed is specified between 
    /// <![CDATA[<Input key="0"></Input>]]> nodes, where key is a different DTMF digit or digits for Input nodes.
    /// </summary>
    internal class UserInputCommand : AbstractCommand
    {
        #region VARIABLES

        private CommandFactory commandFactory;
        private XElement initialCommandsXML;
        private XElement inputCommandsXML;
        /// <summary>
        /// Set by DtmfReceived and cleared on every tick of the one-second timer, so a tick that
        /// finds it false means no key arrived during the last second.
        /// </summary>
        private bool dtmfPressed = false;
        private CommandContext commandContext;
        private Timer initialCommandTimer;
        private Timer keypressTimeoutTimer;
        private CommandSetExecutor initialExecutor;
        private CommandSetExecutor inputExecutor;
        /// <summary>
        /// Digits collected so far in this round. Write through DtmfChain, except when resetting,
        /// so that the "lastInput" variable stays in step.
        /// </summary>
        private string dtmfChain;
        private bool initialCommandIsRunning = false;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructs a UserInputCommand instance.
        /// </summary>
        public UserInputCommand()
            : base()
        { 
        }

        /// <summary>
        /// Constructs a new UserInputCommand instance.
        /// </summary>
        public UserInputCommand(CommandFactory commandFactory, XElement initialCommands, XElement inputCommands)
        {
            this.commandFactory = commandFactory;
            this.initialCommandsXML = initialCommands;
            this.inputCommandsXML = inputCommands;
        }

        /// <summary>
        /// Every assignment also publishes the collected digits as the context variable
        /// "lastInput", so that commands run for an input can read what was pressed.
        /// </summary>
        private string DtmfChain
        {
            get { return dtmfChain; }
            set
            {
                dtmfChain = value;
                // The context is null until OnStarted runs, and the variable is only written once
                // it exists.
                if (commandContext != null)
                    commandContext.SetVar("lastInput", dtmfChain);
            }
        }

        #endregion

        #region PARAMETERS

        /// <summary>
        /// If set to true, repeats the initial commands after the timeout, when the user is not pressing any DTMF keys.
        /// </summary>
        [HttpParam("If set to true, repeats the initial commands after the timeout, when the user is not pressing any DTMF keys.", "false", false, false)]
        public bool Repeat { get; set; }

        /// <summary>
        /// Timeout in seconds to repeat the initial commands or exit from the current user input command when repeat is not set.
        /// </summary>
        [HttpParam("Timeout in seconds to repeat the initial commands or exit from the current user input command when repeat is not set.", "10", false, false)]
        public int Timeout { get; set; }

        /// <summary>
        /// DTMF key to return to the upper menu level if this UserInputCommand is nested in another UserInputCommand. Otherwise the remaining commands will after this will be executed.
        /// </summary>
        [HttpParam("DTMF key to return to the upper menu level if this UserInputCommand is nested in another UserInputCommand. Otherwise the remaining commands will after this will be executed.", "*", false, false)]
        public string BackKey { get; set; }

        /// <summary>
        /// Specified minimum number of digits to wait for the user to input. If this parameter is omitted, the default digits will be 1.
        /// </summary>
        [HttpParam("Specified minimum number of digits to wait for the user to input. If this parameter is omitted, the default digits will be 1.", "1", false, false)]
        public int MinDigits { get; set; }

        /// <summary>
        /// Specified maximum number of digits to wait for the user to input. If this parameter is omitted, the default digits will be 1.
        /// </summary>
        [HttpParam("Specified maximum number of digits to wait for the user to input. If this parameter is omitted, the default digits will be 1.", "1", false, false)]
        public int MaxDigits { get; set; }

        /// <summary>
        /// Specified number of digits to wait for the user to input. If this parameter is omitted, the default digits will be 1.
        /// </summary>
        [HttpParam("Specified number of digits to wait for the user to input. If this parameter is omitted, the default digits will be 1.", "1", false, false)]
        public int Digits { get; set; }

        /// <summary>
        /// This URL (if not empty) will be requested when the user entered the specified number of digits, and these digits
        /// are not specified as key parameter in the Input sections. The GARTATOR response to this request may contain commands which will
        /// be executed.
        /// </summary>
        [HttpParam("This URL (if not empty) will be requested when the user entered the specified number of digits, and these digits are not specified as key parameter in the Input sections. The GARTATOR response to this request may contain commands which will be executed.", "", false, false)]
        public string ForwardToURL { get; set; }

        /// <summary>
        /// SQL query to be executed when the user entered the specified number of digits.
        /// </summary>
        [HttpParam("SQL query to be executed when the user entered the specified number of digits.", "", false, false)]
        public string ExecuteSQL { get; set; }

        #endregion

        #region ICOMMAND MEMBERS

        /// <summary>
        /// Gets command name.
        /// </summary>
        public override string Name { get { return "UserInput"; } }

        /// <summary>
        /// Gets the command description.
        /// </summary>
        public override string Description
        {
            get
            {
                return "Executes commands in the current API extension call specified between <InitialCommands></InitialCommands> nodes, than wait for the user to press DTMF keys. The keys are between <Inputs></Inputs> nodes, the actions to execute when the a key pressed is specified between   <Input key=\"0\"></Input> nodes, where key is a different DTMF digit or digits for Input nodes.";
            }
        }


        /// <summary>
        /// Gets whether command supports request.
        /// </summary>
        public override bool RequestSupported { get { return false; } }

        /// <summary>
        /// Gets whether command supports response.
        /// </summary>
        public override bool ResponseSupported { get { return true; } }

        /// <summary>
        /// Gets whether the command will require a call.
        /// </summary>
        public override bool NeedCall { get { return true; } }

        /// <summary>
        /// Gets a list of response codes.
        /// </summary>
        public override List<ResponseCodes> Responses { get { return new List<ResponseCodes>(); } }

        /// <summary>
        /// Gets the command category.
        /// </summary>
        public override CommandCategory Category { get { return CommandCategory.ApiExtension; } }

        /// <summary>
        /// Should be called when the command started.
        /// </summary>
        /// <param name="context">Context of command.</param>
        /// <returns>State of command.</returns>
        public override CommandResult OnStarted(CommandContext context)
        {
            if (context == null || context.Call == null)
                return new CommandResult(ResponseCodes.InappropriateCommand, Name);

            // DtmfChain is reset only after the context is stored, so "lastInput" starts empty in
            // the new context. The timers are created before the DTMF handler and the initial
            // commands start, because those can reach them.
            this.InnerCommandContext = context;
            DtmfChain = string.Empty;
            this.commandContext = context;
            InitKeypressTimeoutTimer();
            InitInitialTimer();
            commandContext.Call.DtmfReceived += DtmfReceived;
            StartInitialExecutor();

            return new CommandResult(ResponseCodes.Ok);
        }

        /// <summary>
        /// A repeating one-second check that ends a variable-length entry once the caller stops
        /// pressing keys for about a second.
        /// </summary>
        private void InitKeypressTimeoutTimer()
        {
            keypressTimeoutTimer = new Timer(1000);
            keypressTimeoutTimer.AutoReset = true;
            keypressTimeoutTimer.Elapsed += KeypressTimeoutElapsed;
            keypressTimeoutTimer.Start();
        }

        private void KeypressTimeoutElapsed(object sender, ElapsedEventArgs e)
        {
            if (!dtmfPressed)
            {
                // When Digits is 0, entry is variable length: a pause of one tick submits the
                // chain if it has at least MinDigits. For example, with MinDigits 2, "4" then a
                // silent second clears the chain, while "42" then a silent second submits it. When
                // Digits is nonzero, a pause always discards partial input.
                if (DtmfChain.Length >= MinDigits && Digits == 0)
                    StartInputExecutor();
                else
                    DtmfChain = "";
            }
            dtmfPressed = false;
        }

        private void DtmfReceived(object sender, VoIPEventArgs<DtmfInfo> e)
        {
            dtmfPressed = true;
            // Each received tone adds its string form to the chain, and the setter updates
            // "lastInput".
            DtmfChain += DtmfNamedEventConverter.DtmfNamedEventsToString(e.Item.Signal.Signal);
            // Entry ends as soon as the chain reaches MaxDigits, or exactly Digits when Digits is
            // nonzero. The checks use equality, so a chain that has already passed the limit does
            // not trigger.
            if (DtmfChain.Length == MaxDigits || 
                (Digits != 0 && DtmfChain.Length == Digits))
                StartInputExecutor();
        }

        private void InitInitialTimer()
        {
            // When Timeout is 0, no prompt timer exists, and the initial commands are never
            // repeated and never end the command by timeout.
            if (Timeout != 0)
            {
                // One-shot timer. It is restarted only when the initial commands finish, so the
                // timeout is counted from the end of the prompt, not from its start.
                initialCommandTimer = new Timer(Timeout * 1000) { AutoReset = false };

                initialCommandTimer.Elapsed += (sender, args) =>
                {
                    if (Repeat)
                    {
                        StartInitialExecutor();
                    }
                    else
                    {
                        OnCompleted(false);
                    }
                };
            }
        }

        private void StartInitialExecutor()
        {
            // Stops a repeat timeout from starting a second run of the initial commands while one
            // is still playing.
            if (initialCommandIsRunning)
                return;

            initialCommandIsRunning = true;
            initialExecutor = new CommandSetExecutor(CreateCommands(initialCommandsXML), commandContext);
            initialExecutor.Completed += InitialExecutorCompleted;
            initialExecutor.ErrorOccured += (s1, e1) => OnErrorOccured(e1.CommandResult, null);
            initialExecutor.NotificationSent += (s1, e1) => e1.ResponseGartaTor = SendNotification(e1.Notification, e1.To);
            initialExecutor.Start();
        }

        private void StartInputExecutor()
        {
            // The back key is checked before any Input match, so an Input whose key equals BackKey
            // can never run. Matching it completes this command with true.
            if (!string.IsNullOrEmpty(BackKey))
                if (DtmfChain == BackKey)
                {
                    OnCompleted(true);
                    return;
                }

            // DTMF, the timers and the prompt are stopped while the selected commands run.
            // StartContext restores them when those commands complete.
            StopContext();

            // A null result means no source produced commands. GetCommands has already called
            // OnCompleted(false) in that case.
            List<ICommand> commands = GetCommands();
            if (commands == null)
            {
                return;
            }

            inputExecutor = new CommandSetExecutor(commands, commandContext);
            inputExecutor.Completed += InputExecutorCompleted;
            inputExecutor.ErrorOccured += (s1, e1) => OnErrorOccured(e1.CommandResult, null);
            inputExecutor.NotificationSent += (s1, e1) => e1.ResponseGartaTor = SendNotification(e1.Notification, e1.To);
            inputExecutor.Start();
        }

        private void StopContext()
        {
            if (initialExecutor != null)
                initialExecutor.Cancel();

            commandContext.Call.DtmfReceived -= DtmfReceived;
            if (initialCommandTimer != null)
                initialCommandTimer.Stop();
            if (keypressTimeoutTimer != null)
                keypressTimeoutTimer.Stop();
        }

        /// <summary>
        /// Resets to a fresh round after an input's commands finish: the chain is cleared, DTMF is
        /// re-subscribed, the prompt plays again, and the timers restart.
        /// </summary>
        private void StartContext()
        {
            initialCommandIsRunning = false;
            // The backing field is written directly, so "lastInput" keeps the previous input's
            // digits for the new round.
            dtmfChain = string.Empty;
            dtmfPressed = false;
            commandContext.Call.DtmfReceived += DtmfReceived;
            StartInitialExecutor();
            if (keypressTimeoutTimer != null)
                keypressTimeoutTimer.Start();
        }

        private void InputExecutorCompleted(object sender, CommandResultEventArgs e)
        {
            StartContext();
        }

        private void InitialExecutorCompleted(object sender, CommandResultEventArgs e)
        {
            initialCommandIsRunning = false;
            if (initialCommandTimer != null)
                initialCommandTimer.Start();
        }

        private List<ICommand> GetCommands()
        {
            // Sources are tried in order: matching Input elements, then ForwardToURL, then
            // ExecuteSQL. The first non-null list wins, and an empty list still counts as a match.
            var commandGetters = new List<Func<List<ICommand>>> { GetInputCommands, GetURLCommands, GetSQLCommands };
            foreach(Func<List<ICommand>> commandGetter in commandGetters)
            {
                var commands = commandGetter();
                if (commands != null)
                    return commands;
            }
            OnCompleted(false);
            return null;
        }

        private List<ICommand> GetInputCommands()
        {
            if (inputCommandsXML == null || !inputCommandsXML.HasElements)
                return null;

            foreach (XElement xmlInput in inputCommandsXML.Elements())
            {
                if (xmlInput.Name.LocalName != "Input")
                    continue;

                // An Input element without a usable key raises an error, but the remaining Inputs
                // are still scanned.
                XAttribute keyAttribute = xmlInput.Attribute("key", true);
                if (keyAttribute == null || String.IsNullOrEmpty(keyAttribute.Value))
                    OnErrorOccured(new CommandResult(ResponseCodes.InvalidParameter, "key", "Input"), null);
                else if (keyAttribute.Value == DtmfChain)
                    return CreateCommands(xmlInput);
            }

            // The "default" Input is used only when no exact key matched.
            XElement defaultElement = inputCommandsXML.Elements("Input")
                .FirstOrDefault(item =>
                {
                    XAttribute key = item.Attribute("key", true);
                    if (key != null && key.Value == "default")
                        return true;
                    return false;
                });
            if (defaultElement != null)
            {
                return CreateCommands(defaultElement);
            }

            return null;
        }

        private List<ICommand> GetURLCommands()
        {
            return ParseGartaTor(SendNotification(new DtmfNotification(DtmfChain, commandContext.Call, commandContext.ApiExtensionId), ForwardToURL));
        }

        private List<ICommand> GetSQLCommands()
        {
            return ParseGartaTor(SendNotification(new DtmfNotification(DtmfChain, commandContext.Call, commandContext.ApiExtensionId), ExecuteSQL));
        }

        private List<ICommand> CreateCommands(XElement xml)
        {
            // A missing or empty element produces an empty command list, not null.
            if (xml == null || !xml.HasElements)
                return new List<ICommand>();

            List<ICommand> commands = new List<ICommand>();

            foreach (XElement xmlCommand in xml.Elements())
            {
                CommandResult commandResult;
                // The second argument tells the factory whether a call is present.
                ICommand command = commandFactory.CreateCommand(xmlCommand, commandContext != null && commandContext.Call != null, out commandResult);
                if (command != null)
                    commands.Add(command);
                else
                {
                    // One command that cannot be created cancels the whole set: the error is
                    // reported and an empty list is returned, so none of the set's commands run.
                    OnErrorOccured(commandResult, null);
                    return new List<ICommand>();
                }
            }
            return new List<ICommand>(commands);
        }

        /// <summary>
        /// Used for cleaning up the command after completition. Derived class can overload this method with task-specific cleanup
        /// </summary>
        protected override void OnCleanUp()
        {
            if (initialExecutor != null)
                initialExecutor.Cancel();
            if (inputExecutor != null)
                inputExecutor.Cancel();
            if (initialCommandTimer != null)
            {
                initialCommandTimer.Dispose();
            }
            // keypressTimeoutTimer is used without a null check, so clean-up assumes OnStarted got
            // past its context check.
            keypressTimeoutTimer.Dispose();
            commandContext.Call.DtmfReceived -= DtmfReceived;
            base.OnCleanUp();
        }
        #endregion
    }
}
