using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using IISSwitcher.ViewModel;
using System;

namespace IISSwitcher
{

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Only the unhandled-exception hook is added; the base OnStartup is not called, while
        /// StartupUri still opens the main window.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Because of the async nature of Messages(recipients will be executed in other threads) I don't
            // see forwarding a message from here, because the main thread can exit and kill all other threads 
            // even if the messaging library is still crunching through the recipients list of handlers.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            Messenger.Default.Send(new NotificationMessage(MessagingConstants.Exiting));
        }

        /// <summary>
        /// Unhandled exceptions are forwarded as a notification so viewmodels can react; the
        /// exception object travels as the message sender.
        /// </summary>
        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            Messenger.Default.Send(new NotificationMessage(unhandledExceptionEventArgs.ExceptionObject, MessagingConstants.UnhandledException));
        }
    }
}
