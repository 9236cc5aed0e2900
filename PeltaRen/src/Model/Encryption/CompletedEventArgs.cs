/*
 * Carries the outcome of one run: the target path and whether the real services finished it
 * without an exception or a stop.
 */
using System;

namespace PeltaRen.Model.Encryption
{
    public class CompletedEventArgs : System.EventArgs
    {
        public string FilePath { get; private set; }
        public bool Result { get; private set; }

        public CompletedEventArgs(string filePath, bool result)
        {
            Result = result;
            FilePath = filePath;
        }
    }
}
