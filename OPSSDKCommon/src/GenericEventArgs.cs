using System;

namespace OPSSDKCommon
{
    /// <summary>
    /// Event data carrying one value.
    /// </summary>
    public class GenericEventArgs<T> : EventArgs
    {
        public GenericEventArgs(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }
    }
}
