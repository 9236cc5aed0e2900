/*
 * Exposes the completion events for MediaClient's asynchronous operations that add, remove and get
 * audio, video, analytics and metadata configurations, plus profile deletion, each backed by a
 * private delegate field. Every event's add and remove accessor passes its field by reference to
 * one of two generic helpers, so subscription changes for all these events go through the same
 * compare-and-swap loop instead of a lock. Subscribers are held as an immutable multicast
 * delegate: each change builds a new delegate and publishes it only if the field has not been
 * replaced in the meantime. A null field means there are no subscribers.
 */
namespace onvif10_media {
    using System;

    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {

        /// <summary>
        /// Backing store for GetAudioDecoderConfigurationsCompleted; it is null until the first
        /// handler is added and returns to null once the last one is removed.
        /// </summary>
        private System.EventHandler<GetAudioDecoderConfigurationsCompletedEventArgs> getAudioDecoderConfigurationsCompletedHandler;

        /// <summary>
        /// Adds value to the delegate in handler without taking a lock; the ref parameter lets one
        /// generic helper update whichever event field the caller passes.
        /// </summary>
        private static void CombineCompletedHandler<T>(ref System.EventHandler<T> handler, System.EventHandler<T> value) where T : System.EventArgs {
            // The field is read once here, and each later comparison is made against this snapshot
            // rather than a fresh read.
            System.EventHandler<T> current = handler;
            System.EventHandler<T> previous;
            do {
                previous = current;
                // Delegate.Combine never alters previous; it returns a new invocation list, or
                // value itself when previous is null, and adding the same handler twice puts it in
                // the list twice.
                System.EventHandler<T> combined = (System.EventHandler<T>)System.Delegate.Combine(previous, value);
                // Stores combined only if the field still holds previous, and returns whatever the
                // field held. Example: the field holds A and this thread builds A+B, but another
                // thread publishes A+C first; CompareExchange returns A+C, which differs from A,
                // so the loop retries with A+C and publishes A+C+B, and neither addition is lost.
                current = System.Threading.Interlocked.CompareExchange(ref handler, combined, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Mirror of CombineCompletedHandler that takes value out of the delegate list using the
        /// same retry loop.
        /// </summary>
        private static void RemoveCompletedHandler<T>(ref System.EventHandler<T> handler, System.EventHandler<T> value) where T : System.EventArgs {
            System.EventHandler<T> current = handler;
            System.EventHandler<T> previous;
            do {
                previous = current;
                // Delegate.Remove drops the last occurrence of value; removing the only handler
                // yields null, and removing a handler that is not present returns previous
                // unchanged, so the swap then succeeds at once and leaves the field as it was.
                System.EventHandler<T> reduced = (System.EventHandler<T>)System.Delegate.Remove(previous, value);
                // If another thread changed the field after the snapshot, the loop repeats the
                // removal against that newer list so that concurrent additions are kept.
                current = System.Threading.Interlocked.CompareExchange(ref handler, reduced, previous);
            } while (current != previous);
        }

        /// <summary>
        /// These explicit accessors replace the compiler-generated ones; every event below has this
        /// shape and differs only in its event args type and the field passed by reference.
        /// </summary>
        public event System.EventHandler<AddAudioOutputConfigurationCompletedEventArgs> AddAudioOutputConfigurationCompleted {
            add { CombineCompletedHandler(ref addAudioOutputConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref addAudioOutputConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<RemoveAudioOutputConfigurationCompletedEventArgs> RemoveAudioOutputConfigurationCompleted {
            add { CombineCompletedHandler(ref removeAudioOutputConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref removeAudioOutputConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<AddAudioDecoderConfigurationCompletedEventArgs> AddAudioDecoderConfigurationCompleted {
            add { CombineCompletedHandler(ref addAudioDecoderConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref addAudioDecoderConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<RemoveAudioDecoderConfigurationCompletedEventArgs> RemoveAudioDecoderConfigurationCompleted {
            add { CombineCompletedHandler(ref removeAudioDecoderConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref removeAudioDecoderConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<DeleteProfileCompletedEventArgs> DeleteProfileCompleted {
            add { CombineCompletedHandler(ref deleteProfileCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref deleteProfileCompletedHandler, value); }
        }

        public event System.EventHandler<GetVideoSourceConfigurationsCompletedEventArgs> GetVideoSourceConfigurationsCompleted {
            add { CombineCompletedHandler(ref getVideoSourceConfigurationsCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getVideoSourceConfigurationsCompletedHandler, value); }
        }

        public event System.EventHandler<GetVideoEncoderConfigurationsCompletedEventArgs> GetVideoEncoderConfigurationsCompleted {
            add { CombineCompletedHandler(ref getVideoEncoderConfigurationsCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getVideoEncoderConfigurationsCompletedHandler, value); }
        }

        public event System.EventHandler<GetAudioSourceConfigurationsCompletedEventArgs> GetAudioSourceConfigurationsCompleted {
            add { CombineCompletedHandler(ref getAudioSourceConfigurationsCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getAudioSourceConfigurationsCompletedHandler, value); }
        }

        public event System.EventHandler<GetAudioEncoderConfigurationsCompletedEventArgs> GetAudioEncoderConfigurationsCompleted {
            add { CombineCompletedHandler(ref getAudioEncoderConfigurationsCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getAudioEncoderConfigurationsCompletedHandler, value); }
        }

        public event System.EventHandler<GetVideoAnalyticsConfigurationsCompletedEventArgs> GetVideoAnalyticsConfigurationsCompleted {
            add { CombineCompletedHandler(ref getVideoAnalyticsConfigurationsCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getVideoAnalyticsConfigurationsCompletedHandler, value); }
        }

        public event System.EventHandler<GetMetadataConfigurationsCompletedEventArgs> GetMetadataConfigurationsCompleted {
            add { CombineCompletedHandler(ref getMetadataConfigurationsCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getMetadataConfigurationsCompletedHandler, value); }
        }

        public event System.EventHandler<GetAudioOutputConfigurationsCompletedEventArgs> GetAudioOutputConfigurationsCompleted {
            add { CombineCompletedHandler(ref getAudioOutputConfigurationsCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getAudioOutputConfigurationsCompletedHandler, value); }
        }

        /// <summary>
        /// Pairs with the field declared at the top of the class; passing another event's field
        /// here would attach subscribers to that operation instead.
        /// </summary>
        public event System.EventHandler<GetAudioDecoderConfigurationsCompletedEventArgs> GetAudioDecoderConfigurationsCompleted {
            add { CombineCompletedHandler(ref getAudioDecoderConfigurationsCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getAudioDecoderConfigurationsCompletedHandler, value); }
        }

        /// <summary>
        /// The singular Get...Configuration events from here on keep their own fields, separate
        /// from the plural Get...Configurations events above, so the two subscriber lists never
        /// mix.
        /// </summary>
        public event System.EventHandler<GetVideoSourceConfigurationCompletedEventArgs> GetVideoSourceConfigurationCompleted {
            add { CombineCompletedHandler(ref getVideoSourceConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getVideoSourceConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<GetVideoEncoderConfigurationCompletedEventArgs> GetVideoEncoderConfigurationCompleted {
            add { CombineCompletedHandler(ref getVideoEncoderConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getVideoEncoderConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<GetAudioSourceConfigurationCompletedEventArgs> GetAudioSourceConfigurationCompleted {
            add { CombineCompletedHandler(ref getAudioSourceConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getAudioSourceConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<GetAudioEncoderConfigurationCompletedEventArgs> GetAudioEncoderConfigurationCompleted {
            add { CombineCompletedHandler(ref getAudioEncoderConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getAudioEncoderConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<GetVideoAnalyticsConfigurationCompletedEventArgs> GetVideoAnalyticsConfigurationCompleted {
            add { CombineCompletedHandler(ref getVideoAnalyticsConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getVideoAnalyticsConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<GetMetadataConfigurationCompletedEventArgs> GetMetadataConfigurationCompleted {
            add { CombineCompletedHandler(ref getMetadataConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getMetadataConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<GetAudioOutputConfigurationCompletedEventArgs> GetAudioOutputConfigurationCompleted {
            add { CombineCompletedHandler(ref getAudioOutputConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getAudioOutputConfigurationCompletedHandler, value); }
        }

        public event System.EventHandler<GetAudioDecoderConfigurationCompletedEventArgs> GetAudioDecoderConfigurationCompleted {
            add { CombineCompletedHandler(ref getAudioDecoderConfigurationCompletedHandler, value); }
            remove { RemoveCompletedHandler(ref getAudioDecoderConfigurationCompletedHandler, value); }
        }
    }
}
