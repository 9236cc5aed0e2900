/*
 * Carries a progress value; the real services send whole percents and raise it only when the value
 * rises.
 */
using System;

namespace PeltaRen.Model.Encryption
{
    public class ProgressEventArgs : EventArgs
    {
        public double Percent { get; private set; }
        
        public ProgressEventArgs(double percent)
        {
            Percent = percent;
        }
    }
}
