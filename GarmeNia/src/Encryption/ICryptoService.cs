using System;
using System.ComponentModel.Composition;

namespace GarmeNia.Encryption
{
    /// <summary>
    /// Progress and Completed report a run started by Start. Working tells whether one is in
    /// progress.
    /// </summary>
    public interface ICryptoService
    {

        event EventHandler<ProgressEventArgs> Progress;

        event EventHandler<CompletedEventArgs> Completed;

        bool Working { get; }

        /// <summary>
        /// Forced stop.
        /// </summary>
        void Stop();

        /// <summary>
        /// Starts the process with the given source and target paths.
        /// </summary>
        void Start(string sourcePath, string targetPath);
    }


}
