/*
 * Declares a startable, stoppable source-to-target file service that raises progress and
 * completion events, plus an enum for encryption or decryption.
 */
using System;

namespace PeltaRen.Model.Encryption
{
  public interface ICryptoService
  {
    event EventHandler<ProgressEventArgs> Progress;

    event EventHandler<CompletedEventArgs> Completed;

    Boolean Working { get; }

    void Stop();

    void Start(String sourcePath, String targetPath);
  }

  public enum WorkType
  {
    Encryption,

    Decryption
  }
}
