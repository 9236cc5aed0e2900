/*
 * Drives the switcher window from background tasks. The OnStartup message starts Init, which
 * creates the IISSwitcher, connects to the settings service and enables only the button that
 * switches away from the server in use. Each command then runs a switch on a thread-pool task,
 * disabling both buttons and setting Working until OnSwitchFinished enables one again. Button
 * flags, Working and Logs reach the view through property change notifications, and every log
 * entry raises a Logs change so the text is rebuilt from the logger.
 */
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using IISSwitcher.Model;
namespace IISSwitcher.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Plain auto-properties; the view only learns of changes through EnableIISSwitch and
        /// EnableIISExpressSwitch, which raise the notification.
        /// </summary>
        public bool IISBtnEnabled { get; set; }
        public bool IISExpressBtnEnabled { get; set; }
        public RelayCommand SwitchToIISCommand { get; set; }
        public RelayCommand SwitchToIISExpressCommand { get; set; }
        private Logger _logger;

        /// <summary>
        /// Created in Init. The switch methods use it, and the enable flags become true only in
        /// OnInitFinished, after it has been assigned.
        /// </summary>
        IISSwitcher switcher;

        private bool _working;

        /// <summary>
        /// Rebuilt from the logger's whole buffer, up to 200 entries, on each read.
        /// </summary>
        public string Logs { get { return _logger.GetLog(); } }

        public bool Working
        {
            get
            {
                return _working;
            }
            set
            {
                _working = value;
                RaisePropertyChanged("Working");
            }
        }

        public MainViewModel()
        {
            _logger = Logger.Instance;

            // Fires on whichever thread logged the entry, which is often a background task.
            _logger.LogMessageAdded += (sender, args) => RaisePropertyChanged("Logs");

            Messenger.Default.Register<NotificationMessage>(this, MessageReceived);

            InitCommands();
        }

        private void InitCommands()
        {

            SwitchToIISCommand = new RelayCommand(() =>
            {
                // Runs the switch on a thread-pool task so the appcmd calls, each waiting up to
                // ten seconds, do not block the UI thread; the command itself returns at once.
                Task.Factory.StartNew(SwitchToIIS);
            });

            SwitchToIISExpressCommand = new RelayCommand(() =>
            {
                Task.Factory.StartNew(SwitchToIISExpress);
            });
        }

        private void SwitchToIIS()
        {
            OnSwitchStarted(true);
            _logger.Info("Switching to IIS...");

            _logger.Info("Check IIS version");
            // Ok continues to the switch. Every other result logs its cause and ends with
            // OnSwitchFinished(true, false), which re-enables the IIS button so the user can retry
            // after fixing the system.
            switch (switcher.CheckIISVersion())
            {
                case IISSwitcher.CheckIISResult.Ok:
                    _logger.Info("IIS version verified");
                    break;
                case IISSwitcher.CheckIISResult.UnsupportedVersion:
                    _logger.Error("System newer than Windows XP and IIS version newer than 7.0 are only supported");
                    OnSwitchFinished(true, false);
                    return;
                case IISSwitcher.CheckIISResult.NotInstalled:
                    _logger.Error("IIS is not installed, please install it in order to switch to IIS");
                    OnSwitchFinished(true, false);
                    return;
                case IISSwitcher.CheckIISResult.AspNotInstalled:
                    _logger.Error("ASP.NET extension is not installed for IIS, please install feature Internet Information Services/World Wide Web Services/Application Development Features/ASP.NET at" +
                                  " Control Panel\\Programs\\Programs and Features\\Turn Windows features on or off");
                    OnSwitchFinished(true, false);
                    return;
            }

            if (!switcher.SwitchToIIS())
            {
                _logger.Info("Switching to IIS failed");
                OnSwitchFinished(true, false);
                return;
            }

            _logger.Info("Switching to IIS completed successfully");
            _logger.Info("If you want to change webserver port later, please change it in Ozeki Phone System XE Preferences");

            OnSwitchFinished(true, true);
        }

        private void SwitchToIISExpress()
        {
            OnSwitchStarted(false);
            _logger.Info("Switching to IIS express...");

            if (!switcher.SwitchToIISExpress())
            {
                _logger.Info("Switching to IIS express failed");
                OnSwitchFinished(false, false);
                return;
            }

            _logger.Info("Switching to IIS express completed successfully");

            OnSwitchFinished(false, true);
        }

        private void OnSwitchFinished(bool iisUsed, bool success)
        {
            // Worked cases: a successful switch to IIS turns the IIS button off and the Express
            // button on. A failed switch leaves IIS on and Express off. The Express direction
            // mirrors this.
            if (iisUsed)
            {
                EnableIISSwitch(!success);
                EnableIISExpressSwitch(success);
            }
            else
            {
                EnableIISSwitch(success);
                EnableIISExpressSwitch(!success);
            }

            Working = false;
        }

        private void OnSwitchStarted(bool iisUsed)
        {
            EnableIISSwitch(false);
            EnableIISExpressSwitch(false);
            Working = true;
        }

        /// <summary>
        /// On failure neither button is enabled, so after a failed connection the tool offers no
        /// switch. If IIS is detected, only the Express button is enabled; otherwise only the IIS
        /// button is.
        /// </summary>
        private void OnInitFinished(bool success, bool iisDetected)
        {
            if (success)
            {
                if (iisDetected)
                    EnableIISExpressSwitch(true);
                else
                    EnableIISSwitch(true);
            }

            Working = false;
        }

        private void OnInitStarted()
        {
            EnableIISExpressSwitch(false);
            EnableIISSwitch(false);
        }

        private void MessageReceived(NotificationMessage message)
        {
            // Only OnStartup is handled; Exiting and UnhandledException notifications have no
            // effect here.
            switch (message.Notification)
            {
                case MessagingConstants.OnStartup:
                    // Running Init off the UI thread keeps the window responsive during its
                    // one-second pause and the connection attempt.
                    Task.Factory.StartNew(Init);
                    break;
            }
        }

        private void Init()
        {
            OnInitStarted();
            switcher = new IISSwitcher();

            _logger.Info("Welcome to Ozeki Phone System XE IIS switcher tool 1.0.");
            Thread.Sleep(1000);

            // Connect to OPS, get IIS status
            _logger.Info("Connecting to Ozeki Phone System XE...");
            // A null result means the service could not be reached. The returned channel is not
            // kept, because each later switch connects again.
            var service = switcher.ConnectToPhoneSystem();
            if (service == null)
            {
                _logger.Error("Failed to connect to Ozeki Phone System XE, it must be installed and running on this machine");
                OnInitFinished(false, false);
                return;
            }
            _logger.Info("Connected successfully to Ozeki Phone System XE");

            _logger.Info("Detecting webserver configurations");
            // Returns the value cached by the connection just made.
            if (switcher.IISUsed())
            {
                _logger.Info("IIS currently in use");
                OnInitFinished(true, true);
                return;
            }

            _logger.Info("IIS express currently in use");
            OnInitFinished(true, false);
        }

        private void EnableIISSwitch(bool enabled)
        {
            IISBtnEnabled = enabled;
            RaisePropertyChanged("IISBtnEnabled");
        }

        private void EnableIISExpressSwitch(bool enabled)
        {
            IISExpressBtnEnabled = enabled;
            RaisePropertyChanged("IISExpressBtnEnabled");
        }
    }

    /// <summary>
    /// Notification keys for the messenger, compared by exact string. MainWindow sends OnStartup,
    /// and App sends Exiting and UnhandledException.
    /// </summary>
    class MessagingConstants
    {
        /// <summary>
        /// Notification message to notify model that the viewmodel is exiting
        /// </summary>
        public const string Exiting = @"{CEE0235C-A49A-405A-990A-F2FE009EB6F8}";

        /// <summary>
        /// Notification message to notify viewmodels that an unhandled exception was thrown
        /// </summary>
        public const string UnhandledException = @"{8C126B8E-BD53-4C64-9C9A-969F5141147E}";

        /// <summary>
        /// Notification message to notify viewmodels that main app has been loaded and wants to initialize
        /// </summary>
        public const string OnStartup = @"{F6098B62-C3A8-40BD-BFE4-B1D2CB9F822F}";


    }
}
