/*
 * Tracks one report generation: the status message, when it started, and file counters from which
 * the percentage is computed.
 */
using System;

namespace IxvaVia
{
    class ErrorReportInfo
    {
        public string GenerationState { get; set; }

        public DateTime GenerationDate { get; set; }

        public double Percentage
        {
            get
            {
                // For example, 3 of 12 files gives 25. Values are capped at 100, and with MaxFiles
                // 0 and CurrentFile above 0 the division gives infinity, which the cap turns into
                // 100.
                return Math.Min(100, (double)CurrentFile / MaxFiles * 100);
            }
        }
        public int MaxFiles { get; set; }
        public int CurrentFile { get; set; }
    }
}
