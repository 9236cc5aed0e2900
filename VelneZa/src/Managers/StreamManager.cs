/*
 * Keeps a registry of published media streams, keyed by name, and lets callers look one up now or
 * wait for it to appear. AddPublishedStream and RemoveClosedStream change the dictionary and raise
 * StreamPublished or StreamClosed while holding the sync lock. The waiting form of TryGet
 * subscribes a one-shot handler to StreamPublished, so a pending lookup is answered from inside
 * AddPublishedStream, under that same lock. All access to broadCastStreams goes through the sync
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Ozeki.MediaGateway;
using Ozeki.VoIP;

namespace VelneZa.Managers
{
    [Export(typeof(IStreamManager))]
    internal class StreamManager : IStreamManager
    {
        public event EventHandler<VoIPEventArgs<IMediaStream>> StreamPublished;
        public event EventHandler<VoIPEventArgs<IMediaStream>> StreamClosed;

        /// <summary>
        /// Maps a published stream name to the first stream registered under that name; it is read
        /// and written only under sync.
        /// </summary>
        private Dictionary<string, IMediaStream> broadCastStreams;
        private object sync;

        public StreamManager()
        {
            sync = new object();
            broadCastStreams = new Dictionary<string, IMediaStream>();
        }        

        /// <summary>
        /// Returns null when no stream has that name; a null name makes the dictionary throw
        /// ArgumentNullException.
        /// </summary>
        public IMediaStream TryGet(string publishedName)
        {
            lock(sync)
            {
                IMediaStream mediaStream;
                broadCastStreams.TryGetValue(publishedName, out mediaStream);

                return mediaStream;
            }
        }

        /// <summary>
        /// If the stream already exists, the callback runs at once, inside the lock. Otherwise it
        /// runs once, through StreamPublished, for the first stream later published under that
        /// name.
        /// </summary>
        public void TryGet(string publishedName, EventHandler<VoIPEventArgs<IMediaStream>> callback)
        {
            lock(sync)
            {
                // Locking sync again here is allowed because Monitor locks are reentrant on the
                // same thread.
                var mediaStream = TryGet(publishedName);
                if (mediaStream != null)
                {
                    if (callback != null)
                        callback(this, new VoIPEventArgs<IMediaStream>(mediaStream));
                }
                else
                {
                    EventHandler<VoIPEventArgs<IMediaStream>> handler = null;
                    // The handler removes itself before calling back, so the callback fires at
                    // most once; streams published under other names leave it subscribed.
                    handler = (sender, e) =>
                    {
                        if (e.Item == null || e.Item.Name != publishedName)
                            return;
                        StreamPublished -= handler;
                        if (callback != null)
                            callback(sender, e);
                    };
                    StreamPublished += handler;
                }                
            }
        }

        public void AddPublishedStream(IMediaStream stream)
        {
            lock (sync)
            {
                if (stream == null)
                    return;

                // A second stream with a name that is already registered is ignored: the first
                // stays in place and no event is raised.
                if (!broadCastStreams.ContainsKey(stream.Name))
                {
                    broadCastStreams.Add(stream.Name, stream);

                    var handler = StreamPublished;
                    if (handler != null)
                        handler(this, new VoIPEventArgs<IMediaStream>(stream));
                }
            }
        }

        public void RemoveClosedStream(IMediaStream stream)
        {
            lock (sync)
            {
                if (stream == null)
                    return;

                // Removes the entry only when it holds this same stream.
                IMediaStream registered;
                // A stream whose name maps to a different instance leaves that entry alone and
                // raises no StreamClosed.
                if (broadCastStreams.TryGetValue(stream.Name, out registered) && ReferenceEquals(registered, stream))
                {
                    broadCastStreams.Remove(stream.Name);

                    var handler = StreamClosed;
                    if (handler != null)
                        handler(this, new VoIPEventArgs<IMediaStream>(stream));
                }
            }
        }
    }
}
