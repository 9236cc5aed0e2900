/*
 * Holds the text outcome of one upload and the local time it was created, so old entries can be
 * expired.
 */
using System;

namespace IxvaVia
{
    class ErrorReport
    {
        public ErrorReport()
        {
            this.CreationTime = DateTime.Now;
        }

        public DateTime CreationTime
        {
            get;
            private set;
        }

        public string Result { get; set; }
    }

}
