/*
 * Keeps added SmsReader objects in a queue while they run. Each reader is subscribed on Add, and
 * when any reader raises Completed it is unsubscribed and one entry is taken from the queue head.
 */
using System;
using System.Collections.Concurrent;


namespace BrireRex
{
    class SmsCallHandler
    {
        ConcurrentQueue<SmsReader> pendingSms;

        public SmsCallHandler()
        {
            pendingSms = new ConcurrentQueue<SmsReader>();
        }

        public void Add(SmsReader reader)
        {
            pendingSms.Enqueue(reader);
            reader.Completed += reader_Completed;
        }

        void reader_Completed(object sender, EventArgs e)
        {
            ((SmsReader)sender).Completed -= reader_Completed;
            SmsReader dequeuedReader;
            pendingSms.TryDequeue(out dequeuedReader);
        }

    }
}
