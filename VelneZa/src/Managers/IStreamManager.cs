/*
 * Tracks published media streams by their published name. It raises events when a stream is
 * published or closed, and offers two lookups: one returns the stream directly, the other passes
 * it to a callback.
 */
using System;
using Ozeki.VoIP;
using Ozeki.MediaGateway;

namespace VelneZa.Managers {
    interface IStreamManager {
        event EventHandler<VoIPEventArgs<IMediaStream>> StreamPublished;
        event EventHandler<VoIPEventArgs<IMediaStream>> StreamClosed;

        IMediaStream TryGet(string publishedName);
        void TryGet(string publishedName, EventHandler<VoIPEventArgs<IMediaStream>> callback);

        void AddPublishedStream(IMediaStream stream);
        void RemoveClosedStream(IMediaStream stream);

    }
}
