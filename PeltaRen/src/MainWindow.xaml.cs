/*
 * Code-behind of the main window, which does the UI work the view model asks for over the
 * messenger. It shows open and save dialogs and sends the chosen path back, and it switches tabs
 * and button labels when a crypto run starts or ends. Each request is a NotificationMessage whose
 * token selects the branch, whose Sender carries a BrowseType or WorkType, and whose Target
 * carries a path or WorkResult. Work-state changes go through Dispatch so they run on the window's
 * thread whichever thread sent the message.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using PeltaRen.Model;
using PeltaRen.Model.Encryption;
using PeltaRen.Model.Util;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;

namespace PeltaRen
{
    public partial class MainWindow
    {
        private Logger logger;

        public MainWindow()
        {
            InitializeComponent();

            logger = Logger.Instance;
            // Registers for every NotificationMessage; MessageReceived filters by token, so
            // messages meant only for the view model fall through every branch here.
            Messenger.Default.Register<NotificationMessage>(this, MessageReceived);
        }
        
        private void MessageReceived(NotificationMessage message)
        {
            // Token sent by MainViewModel.Browse for key and source files.
            if (message.Notification == "A5E80D00-31C9-4183-B960-F5F84E9F0C86")
            {
                BrowseType type = (BrowseType)message.Sender;
                string filter = null;
                string extension = null;

                // Source files get no filter or default extension, so the dialog opens with its
                // defaults; key files default to .pem.
                switch (type)
                {
                    case BrowseType.EncryptSourceFile:
                    case BrowseType.DecryptSourceFile:
                        break;
                    case BrowseType.PublicKey:
                    case BrowseType.PrivateKey:
                        extension = ".pem";
                        filter = "PEM Files (*.pem)|*.pem|TXT Files (*.txt)|*.txt| All Files (*.*)|*.*";
                        break;
                }

                OpenFileDialog dlg = new OpenFileDialog();

                if (filter != null)
                {
                    dlg.Filter = filter;
                }

                if (extension != null)
                {
                    dlg.DefaultExt = extension;
                }

                bool? result = dlg.ShowDialog();

                // ShowDialog returns true only when the user confirms; cancelling or closing
                // leaves the view model's paths unchanged.
                if (result.HasValue && result.Value)
                {
                    string selectedFile = dlg.FileName;
                    // Sends the type back as sender and the path as target; MainViewModel assigns
                    // it to the matching Config path.
                    Messenger.Default.Send(new NotificationMessage(type, selectedFile, "89D55DD7-A2C0-483B-881D-8507DC062BE4"));
                }
            }
            else if (message.Notification == "EC7EB204-7D0E-4E23-A5DA-6FC6F24D9DD8")
            {
                // Token from MainViewModel.SaveFile; the source path in the same tab's text box
                // seeds the save dialog.
                BrowseType type = (BrowseType)message.Sender;
                string sourceFile = null;

                switch (type)
                {
                    case BrowseType.DecryptTargetFile:
                        if (DecryptSourceFile.Text != null)
                        {
                            sourceFile = DecryptSourceFile.Text;
                        }
                        break;
                    case BrowseType.EncryptTargetFile:
                        if (EncryptSourceFile.Text != null)
                        {
                            sourceFile = EncryptSourceFile.Text;
                        }
                        break;
                }

                try
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    // Prefills only when the source file exists: for a source at data\report.pdf
                    // the dialog opens with report.pdf and default extension .pdf.
                    if (!string.IsNullOrEmpty(sourceFile))
                    {
                        FileInfo fileInfo = new FileInfo(sourceFile);
                        if (fileInfo.Exists)
                        {
                            dlg.FileName = fileInfo.Name;
                            dlg.DefaultExt = fileInfo.Extension;
                        }
                    }

                    dlg.Filter = "All (*.*)|*";

                    bool? result = dlg.ShowDialog();

                    if (result.HasValue && result.Value)
                    {
                        Messenger.Default.Send(new NotificationMessage(type, dlg.FileName, "650C555C-C1DC-4646-A5DE-A6D87F41A90C"));
                    }
                }
                catch(Exception exception)
                {
                    // Dialog or FileInfo failures, such as an invalid path typed in the source
                    // box, are logged instead of reaching the UI.
                    logger.Error(@"Error occured while trying to select a target file: {0}", exception.Message);
                }
            }
            else if (message.Notification == "5E0B4890-7A03-4D1B-BB0D-B841FC2ED881")
            {
                // Start of a run: the other work tab, Logs and About are disabled, and the run's
                // button becomes a stop button bound to the same command, which MainViewModel
                // treats as a stop request while Working.
                Action action = () =>
                {
                    WorkType workType = (WorkType)message.Sender;
                    if (workType == WorkType.Encryption)
                    {
                        Decrypt.IsEnabled = false;
                        Logs.IsEnabled = false;
                        About.IsEnabled = false;
                        EncryptButton.Content = @"Stop Encryption";
                    }
                    else
                    {
                        Encrypt.IsEnabled = false;
                        Logs.IsEnabled = false;
                        About.IsEnabled = false;
                        DecryptButton.Content = @"Stop Decryption";
                    }
                };
                Dispatch(action);
            }
            else if (message.Notification == "F9560227-954E-416F-812F-A9ED65E305B5")
            {
                Action action = () =>
                {
                    WorkType workType = (WorkType)message.Sender;
                    // Sender is the WorkType and Target the WorkResult, as sent by
                    // MainViewModel.WorkFinished.
                    WorkResult workResult = (WorkResult)message.Target;

                    string message1 = null;

                    if (workResult == WorkResult.Error)
                    {
                        // The WorkType text is lower-cased for use mid-sentence, so Encryption
                        // becomes encryption.
                        message1 = @"An error occured during the " + workType.ToString().ToLower() + @" process. Please see the error message in the 'Logs' tab.";
                    }
                    else if (workResult == WorkResult.Success)
                    {
                        message1 = @"The " + workType + @" process has successfully executed. ";
                        message1 += (workType == WorkType.Encryption) ? @"The encrypted file can be found on the target directory specified." : @"Press 'Open File' to open the decrypted file.";
                    }
                    else if (workResult == WorkResult.Abort)
                    {
                        message1 = @"The " + workType + @" process has been aborted.";
                    }

                    if (!string.IsNullOrEmpty(message1))
                    {
                        MessageBox.Show(this, message1, workType + @" result");
                    }

                    // Re-enables every tab and resets both labels whatever the result, undoing the
                    // start branch for either run.
                    Decrypt.IsEnabled = true;
                    Encrypt.IsEnabled = true;
                    Logs.IsEnabled = true;
                    About.IsEnabled = true;

                    if(workType == WorkType.Decryption)
                    {
                        DecryptPlayButton.IsEnabled = true;
                    }

                    EncryptButton.Content = @"Start Encryption";
                    DecryptButton.Content = @"Start Decryption";
                };
                Dispatch(action);
            }
        }

        private void TextBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the last line visible: with 12 lines it scrolls to index 11; LineCount can be
            // -1 before layout, which the check skips.
            TextBox textbox = e.OriginalSource as TextBox;
            if (textbox != null && textbox.LineCount > 0)
            {
                textbox.ScrollToLine(textbox.LineCount - 1);
            }
        }

        private void Dispatch(Action action)
        {
            // Dispatcher.Invoke runs the action on the window's thread and blocks the sender until
            // it completes.
            Dispatcher.Invoke(action);
        }
    }
}
