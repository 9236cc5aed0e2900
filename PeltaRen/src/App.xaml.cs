/*
 * Forwards two application-wide events to the messenger as notifications. An unhandled exception
 * from the domain goes out with the exception object as sender, and application exit goes out with
 * only its token. MainViewModel.MessageReceived matches both tokens, logging the exception or
 * stopping any running crypto service and ending the process.
 */
using System;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;

namespace PeltaRen
{
    public partial class App
    {
        public App()
        {
            Exit += OnExit;
        }

        protected override void OnStartup(System.Windows.StartupEventArgs e)
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainOnAssemblyResolve;
        }

        private Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Returning null means this handler resolves nothing.
            return null;
        }

        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            Messenger.Default.Send(new NotificationMessage(unhandledExceptionEventArgs.ExceptionObject, "F448D0E1-604D-4D8C-961E-B8F81F5AE5A7"));
        }

        private void OnExit(object sender, System.Windows.ExitEventArgs exitEventArgs)
        {
             Messenger.Default.Send(new NotificationMessage("9868E7BA-37DF-48E1-8184-FFC0A0ADBEBE"));
        }
    }
}
