/*
 * View model that keeps the chosen key and file paths in Config, runs one encryption or decryption
 * at a time through an ICryptoService, and reports progress and results. Path selection is handed
 * to the window: Browse and SaveFile send a request token, and MessageReceived stores the path
 * that comes back. A run goes through StartEncrypt or StartDecrypt, then WorkStarted, then
 * progress updates, then WorkFinished, reached from the service's Completed event or from a stop
 * request. The shared Working flag gates each of these steps and is exposed inverted as Enabled.
 */
using System;
using System.Diagnostics;
using System.IO;
using PeltaRen.Model;
using PeltaRen.Model.Encryption;
using PeltaRen.Model.Util;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace PeltaRen.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        private Logger logger;
        /// <summary>
        /// Each holds the service of its current run and is set to null by WorkFinished once that
        /// run ends.
        /// </summary>
        private ICryptoService decryptor;
        private ICryptoService encryptor;

        public AppConfig Config { get; set; }
            
        public RelayCommand Encrypt { get; set; }
        public RelayCommand Decrypt { get; set; }
        public RelayCommand BrowsePublicKey { get; set; }
        public RelayCommand BrowsePrivateKey { get; set; }
        public RelayCommand BrowseEncryptSourceFile { get; set; }
        public RelayCommand BrowseDecryptSourceFile { get; set; }
        public RelayCommand BrowseEncryptTargetFile { get; set; }
        public RelayCommand BrowseDecryptTargetFile { get; set; }
        public RelayCommand OpenDecryptFile { get; set; }
        
        /// <summary>
        /// Setting Working raises nothing by itself; WorkStarted and WorkFinished raise Enabled
        /// alongside each change.
        /// </summary>
        public bool Working { get; set; }

        public string Version
        {
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        public string Logs
        {
            get { return logger.GetLog(); }
        }

        public bool Enabled
        {
            get { return !Working; }
        }
        
        public MainViewModel()
        {
            Config = new AppConfig();
            
            logger = Logger.Instance;
            // Each new log line makes bindings re-read Logs, which returns the whole log from
            // GetLog.
            logger.LogMessageAdded += (sender, args) => RaisePropertyChanged("Logs");

            // The commands are enabled only when all three of their paths are non-empty; file
            // existence is not checked here.
            Encrypt = new RelayCommand(StartEncrypt,
                () => !string.IsNullOrEmpty(Config.EncryptSourceFilePath) &&
                      !string.IsNullOrEmpty(Config.PublicKeyFilePath) &&
                      !string.IsNullOrEmpty(Config.EncryptTargetFilePath));
            Decrypt = new RelayCommand(StartDecrypt,
                () => !string.IsNullOrEmpty(Config.PrivateKeyFilePath) &&
                      !string.IsNullOrEmpty(Config.DecryptSourceFilePath) &&
                      !string.IsNullOrEmpty(Config.DecryptTargetFilePath));

            BrowsePublicKey = new RelayCommand(() => Browse(BrowseType.PublicKey));
            BrowsePrivateKey = new RelayCommand(() => Browse(BrowseType.PrivateKey));

            BrowseEncryptSourceFile = new RelayCommand(() => Browse(BrowseType.EncryptSourceFile));
            BrowseDecryptSourceFile = new RelayCommand(() => Browse(BrowseType.DecryptSourceFile));

            BrowseEncryptTargetFile = new RelayCommand(() => SaveFile(BrowseType.EncryptTargetFile));
            BrowseDecryptTargetFile = new RelayCommand(() => SaveFile(BrowseType.DecryptTargetFile));

            // Enabled only once the decrypt target path names an existing file.
            OpenDecryptFile = new RelayCommand(() => OpenFile(),
                () => !string.IsNullOrEmpty(Config.DecryptTargetFilePath) && File.Exists(Config.DecryptTargetFilePath));

            Messenger.Default.Register<NotificationMessage>(this, MessageReceived);
        }

        #region Encryption

        private void StartEncrypt()
        {
            // A second invoke during a run acts as stop, matching the window's Stop label; while a
            // decryption runs, encryptor is null and the call returns without effect.
            if (Working)
            {
                if (encryptor != null)
                {
                    encryptor.Stop();
                }
                else
                {
                    return;
                }
                // Reports Abort at once rather than waiting for the stopped encryptor; if it later
                // raises Completed, its handler ignores it because that encryptor is no longer current.
                WorkFinished(WorkType.Encryption, WorkResult.Abort);
                return; //stop encryption
            }

            try
            {
                // Loads the key from the public key file; a throw here or while subscribing lands
                // in the catch, and the run never starts.
                encryptor = CryptoService.FromFile(WorkType.Encryption, Config.PublicKeyFilePath);
                // Besides the abort case, a newer run replacing encryptor also makes this
                // comparison fail, so only the latest service's Completed can end a run.
                ICryptoService current = encryptor;
                encryptor.Progress += (sender, args) => WorkProgressChanged(WorkType.Encryption, (int)args.Percent);
                encryptor.Completed += (sender, args) =>
                {
                    if (current == encryptor)
                    {
                        // Completed carries a boolean result, mapped to Success or Error.
                        WorkFinished(WorkType.Encryption, args.Result ? WorkResult.Success : WorkResult.Error, args.FilePath);
                    }
                };
            }
            catch (Exception e)
            {
                logger.Error(@"Error occured while initialising the encryptor: {0}", e.Message);
                WorkFinished(WorkType.Encryption, WorkResult.Error);
                return;
            }

            // WorkStarted sets Working before Start so that progress or completion raised during
            // Start passes the Working guards.
            WorkStarted(WorkType.Encryption);
            encryptor.Start(Config.EncryptSourceFilePath, Config.EncryptTargetFilePath);
        }

        #endregion

        #region Decryption

        private void StartDecrypt()
        {
            // Mirrors StartEncrypt with the private key file and the decrypt paths; the same
            // captured-instance check guards Completed.
            if (Working)
            {
                if (decryptor != null)
                {
                    decryptor.Stop();
                }
                else
                {
                    return;
                }
                WorkFinished(WorkType.Decryption, WorkResult.Abort);
                return; //stop decryption
            }

            try
            {
                decryptor = CryptoService.FromFile(WorkType.Decryption, Config.PrivateKeyFilePath);
                ICryptoService current = decryptor;
                decryptor.Progress += (sender, args) => WorkProgressChanged(WorkType.Decryption, (int)args.Percent);
                decryptor.Completed += (sender, args) =>
                {
                    if (current == decryptor)
                    {
                        WorkFinished(WorkType.Decryption, args.Result ? WorkResult.Success : WorkResult.Error, args.FilePath);
                    }
                };
            }
            catch (Exception e)
            {
                logger.Error(@"Error occured while initialising the decryptor: {0}", e.Message);
                WorkFinished(WorkType.Decryption, WorkResult.Error);
                return;
            }

            WorkStarted(WorkType.Decryption);
            decryptor.Start(Config.DecryptSourceFilePath, Config.DecryptTargetFilePath);
        }

        #endregion

        private void Browse(BrowseType type)
        {
            // Handled by MainWindow, which opens a file dialog and answers with the result token
            // handled in MessageReceived.
            Messenger.Default.Send(new NotificationMessage(type, "A5E80D00-31C9-4183-B960-F5F84E9F0C86"));
        }

        private void SaveFile(BrowseType type)
        {
            // MainWindow answers with a save dialog seeded from the tab's source file.
            Messenger.Default.Send(new NotificationMessage(type, "EC7EB204-7D0E-4E23-A5DA-6FC6F24D9DD8"));
        }

        private void OpenFile()
        {
            try
            {
                // Repeats the CanExecute check because the file may have gone between the
                // command's last evaluation and the click.
                if (! string.IsNullOrEmpty(Config.DecryptTargetFilePath) && File.Exists(Config.DecryptTargetFilePath))
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo(Config.DecryptTargetFilePath);
                    Process process = new Process {StartInfo = startInfo};
                    process.Start();
                }
            }
            catch (Exception e)
            {
                logger.Error(@"Error occured while opening decrypted file: {0}", e.Message);
            }
        }

        private void WorkProgressChanged(WorkType workType, int percent)
        {
            // Drops progress that arrives after a run has finished, so the reset value of 0
            // percent stays.
            if (!Working)
            {
                    return;
            }

            if (workType == WorkType.Encryption)
            {
                Config.EncryptPercent = percent;
            }
            else
            {
                Config.DecryptPercent = percent;
            }

            // Percentages live on Config, so the whole Config is announced as changed for bindings
            // on it to refresh.
            RaisePropertyChanged("Config");
        }

        private void WorkFinished(WorkType workType, WorkResult result, string filePath = null)
        {
            // Only the first finish of a run gets through; later calls, such as one following an
            // abort, return here.
            if (!Working)
            {
                return;
            }

            Working = false;
            RaisePropertyChanged("Enabled");

            if (workType == WorkType.Encryption)
            {
                Config.EncryptPercent = 0;
                // Clearing the service detaches it from the Completed check and lets the next
                // start create a new one.
                encryptor = null;
            }
            else
            {
                Config.DecryptPercent = 0;
                decryptor = null;
            }
            
            RaisePropertyChanged("Config");
            // Sender is the WorkType and Target the WorkResult; MainWindow shows the result and
            // re-enables its tabs.
            Messenger.Default.Send(new NotificationMessage(workType, result, "F9560227-954E-416F-812F-A9ED65E305B5"));
            logger.Info("{0} process finished.", workType);
        }

        private void WorkStarted(WorkType workType)
        {
            Working = true;
            RaisePropertyChanged("Enabled");
            logger.Info("{0} process has started.", workType);
            // MainWindow disables the other tabs and relabels the run's button on this token.
            Messenger.Default.Send(new NotificationMessage(workType, "5E0B4890-7A03-4D1B-BB0D-B841FC2ED881"));
        }

        private void MessageReceived(NotificationMessage message)
        {
            // Sent by App on application exit: running services are told to stop, any error from
            // Stop is swallowed, and Environment.Exit ends the process with code 0.
            if (message.Notification == "9868E7BA-37DF-48E1-8184-FFC0A0ADBEBE")
            {
                try
                {
                    if (encryptor != null)
                    {
                        encryptor.Stop();
                    }

                    if (decryptor != null)
                    {
                        decryptor.Stop();
                    }
                }
                catch
                {
                    // ignored
                }

                Environment.Exit(0);
            }
            else if (message.Notification == "F448D0E1-604D-4D8C-961E-B8F81F5AE5A7")
            {
                // App sends the domain's exception object as sender; anything that is not an
                // Exception is not logged.
                Exception exception = message.Sender as Exception;
                if (exception != null)
                {
                    // ReSharper disable once LocalizableElement
                    logger.Error(@"Unhandled exception occured: {0}", exception);
                }
            }
            else if (message.Notification == "89D55DD7-A2C0-483B-881D-8507DC062BE4")
            {
                // Result of a Browse dialog: the type picks which Config path receives the file,
                // and target types are ignored in this branch.
                BrowseType type = (BrowseType) message.Sender;
                string target = (string) message.Target;
                switch (type)
                {
                    case BrowseType.DecryptSourceFile:
                        Config.DecryptSourceFilePath = target;
                        break;
                    case BrowseType.EncryptSourceFile:
                        Config.EncryptSourceFilePath = target;
                        break;
                    case BrowseType.PublicKey:
                        Config.PublicKeyFilePath = target;
                        break;
                    case BrowseType.PrivateKey:
                        Config.PrivateKeyFilePath = target;
                        break;
                }
                RaisePropertyChanged("Config");
            }
            else if (message.Notification == "650C555C-C1DC-4646-A5DE-A6D87F41A90C")
            {
                // Result of a SaveFile dialog; only the two target types are assigned.
                BrowseType type = (BrowseType) message.Sender;
                string target = (string) message.Target;
                switch (type)
                {
                    case BrowseType.EncryptTargetFile:
                        Config.EncryptTargetFilePath = target;
                        break;
                    case BrowseType.DecryptTargetFile:
                        Config.DecryptTargetFilePath = target;
                        break;
                }
                RaisePropertyChanged("Config");
            }
        }
    }
}
