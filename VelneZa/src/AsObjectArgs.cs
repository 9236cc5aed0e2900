using Ozeki.MediaGateway;
using System;

namespace VelneZa
{
    /// <summary>
    /// Event payload carrying a single AsObject, set only at construction.
    /// </summary>
    internal class AsObjectArgs : EventArgs
    {
        public AsObject Object { get; private set; }

        public AsObjectArgs(AsObject obj)
        {
            Object = obj;
        }
    }
}
