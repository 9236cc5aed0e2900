/*
 * Wraps a WCF ClientBase channel for the Media contract and exposes one typed event per Media
 * operation, each storing its subscribers in its own private delegate field. The constructors only
 * forward endpoint choices to ClientBase, so binding and address are settled when the client is
 * built. Every event accessor updates its field with the same lock-free loop: it reads the current
 * delegate, builds a combined or reduced copy, and publishes it with Interlocked.CompareExchange,
 * retrying if the field changed in between. No lock is taken, so adds and removes on different
 * threads can overlap without losing or reviving a subscription.
 */
namespace onvif10_media {
    using System.Xml.Serialization;
    using System;
    
    
    public partial class MediaClient : System.ServiceModel.ClientBase<onvif10_media.Media>, onvif10_media.Media {
        /// <summary>
        /// Leaves endpoint selection entirely to ClientBase, which takes binding and address for
        /// the Media contract from the application's configuration.
        /// </summary>
        public MediaClient() {
        }
        
        /// <summary>
        /// Picks a named endpoint element from configuration, and both binding and address come
        /// from that element.
        /// </summary>
        public MediaClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// Uses the same named endpoint, but the string address replaces the configured one, so one
        /// configuration entry can serve several hosts that share a binding.
        /// </summary>
        public MediaClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Takes an already built EndpointAddress, which can carry identity and headers in addition
        /// to the URI, instead of a bare string.
        /// </summary>
        public MediaClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Reads nothing from configuration: the caller supplies both binding and address, so the
        /// endpoint can be assembled from values known only at runtime.
        /// </summary>
        public MediaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public event System.EventHandler<GetServiceCapabilitiesCompletedEventArgs> GetServiceCapabilitiesCompleted {
            // The add accessor appends value to the field with an optimistic retry loop. It reads
            // the current list, builds a new list from it, and swaps the new list in only if the
            // field still holds the list that was read. Otherwise it retries against the newer
            // list. A plain field assignment here could silently drop a handler added at the same
            // moment by another thread.
            add {
                // The field is read once before the loop. Delegates are immutable, so this
                // reference stays a valid snapshot even if another thread publishes a new list
                // right after the read.
                System.EventHandler<GetServiceCapabilitiesCompletedEventArgs> inst = this.getServiceCapabilitiesCompletedHandler;;
                // tmp holds the value this pass expects the field to still contain.
                // CompareExchange checks the field against it by reference.
                System.EventHandler<GetServiceCapabilitiesCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // Combine returns a new delegate whose invocation list is tmp's list followed
                    // by value's. If tmp is null it returns value itself, and if value is null it
                    // returns tmp, so subscribing null leaves the field as it was.
                    System.EventHandler<GetServiceCapabilitiesCompletedEventArgs> toSet = ((System.EventHandler<GetServiceCapabilitiesCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    // CompareExchange stores toSet only if the field still equals tmp, and it
                    // always returns the value the field held before the call. Example: thread A
                    // reads H1, thread B publishes H1+H2, and A's exchange then sees H1+H2 and
                    // fails. A loops with H1+H2 as its base and ends at H1+H2+H3 instead of
                    // overwriting H2.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getServiceCapabilitiesCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Mirrors add, but uses Delegate.Remove in the same retry loop. A removal racing with
            // an add therefore neither drops the other thread's handler nor brings back the one
            // being removed.
            remove {
                System.EventHandler<GetServiceCapabilitiesCompletedEventArgs> inst = this.getServiceCapabilitiesCompletedHandler;;
                System.EventHandler<GetServiceCapabilitiesCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // Remove takes out the last occurrence of value's invocation list. If value is
                    // not subscribed, the original delegate comes back unchanged. Removing the
                    // only handler yields null, and the field then holds null.
                    System.EventHandler<GetServiceCapabilitiesCompletedEventArgs> toSet = ((System.EventHandler<GetServiceCapabilitiesCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    // The loop ends when the returned prior value is the very instance held in
                    // tmp, which means this thread's write is the one that landed.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getServiceCapabilitiesCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetVideoSourcesCompletedEventArgs> GetVideoSourcesCompleted {
            // Uses the same pattern on its own field. Each event has a separate field, so heavy
            // subscribing on one event never causes retries on another.
            add {
                System.EventHandler<GetVideoSourcesCompletedEventArgs> inst = this.getVideoSourcesCompletedHandler;;
                System.EventHandler<GetVideoSourcesCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // Combine does not remove duplicates. Subscribing the same handler twice puts
                    // it in the list twice, so it runs twice each time the list is invoked.
                    System.EventHandler<GetVideoSourcesCompletedEventArgs> toSet = ((System.EventHandler<GetVideoSourcesCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getVideoSourcesCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Remove strips only the last occurrence, so a handler that was added twice must be
            // removed twice before it disappears from the list.
            remove {
                System.EventHandler<GetVideoSourcesCompletedEventArgs> inst = this.getVideoSourcesCompletedHandler;;
                System.EventHandler<GetVideoSourcesCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // Remove matches by delegate equality (same method and same target), so
                    // unsubscribing needs a delegate built from the same method and target as the
                    // one added.
                    System.EventHandler<GetVideoSourcesCompletedEventArgs> toSet = ((System.EventHandler<GetVideoSourcesCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getVideoSourcesCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetAudioSourcesCompletedEventArgs> GetAudioSourcesCompleted {
            // The number of retries is unbounded. A pass fails only when the field changed after
            // this pass read it, so each failure means some other write completed in the meantime.
            add {
                System.EventHandler<GetAudioSourcesCompletedEventArgs> inst = this.getAudioSourcesCompletedHandler;;
                System.EventHandler<GetAudioSourcesCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // Worked example: field null, value H. Combine(null, H) gives H.
                    // CompareExchange expects null, stores H and returns null, which equals tmp,
                    // so the loop exits after a single pass.
                    System.EventHandler<GetAudioSourcesCompletedEventArgs> toSet = ((System.EventHandler<GetAudioSourcesCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getAudioSourcesCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Removing from an empty field: Remove(null, H) returns null, and the exchange stores
            // null over null and returns null. The loop ends at once with nothing changed.
            remove {
                System.EventHandler<GetAudioSourcesCompletedEventArgs> inst = this.getAudioSourcesCompletedHandler;;
                System.EventHandler<GetAudioSourcesCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<GetAudioSourcesCompletedEventArgs> toSet = ((System.EventHandler<GetAudioSourcesCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    // A removal that finds nothing to remove still goes through the exchange.
                    // Since toSet is then the same instance as tmp, the write changes nothing
                    // visible to readers.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getAudioSourcesCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetAudioOutputsCompletedEventArgs> GetAudioOutputsCompleted {
            // Only the first pass reads the field directly. Later passes take their base from what
            // CompareExchange returned, which is the field's content at the moment of the failed
            // attempt, so no extra read is needed.
            add {
                System.EventHandler<GetAudioOutputsCompletedEventArgs> inst = this.getAudioOutputsCompletedHandler;;
                System.EventHandler<GetAudioOutputsCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // The cast is needed because Combine is declared to return System.Delegate.
                    // Here both operands share one delegate type, so the cast cannot fail.
                    System.EventHandler<GetAudioOutputsCompletedEventArgs> toSet = ((System.EventHandler<GetAudioOutputsCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    // Argument order is location, new value, comparand. Swapping toSet and tmp
                    // would write the old list back and turn the check into a comparison against
                    // the wrong value.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getAudioOutputsCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // A stale first read is harmless. If it is out of date, the exchange fails and hands
            // back the current value for the next pass.
            remove {
                System.EventHandler<GetAudioOutputsCompletedEventArgs> inst = this.getAudioOutputsCompletedHandler;;
                System.EventHandler<GetAudioOutputsCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // Remove(tmp, null) returns tmp unchanged, so unsubscribing null is a no-op
                    // that exits after one pass.
                    System.EventHandler<GetAudioOutputsCompletedEventArgs> toSet = ((System.EventHandler<GetAudioOutputsCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getAudioOutputsCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<CreateProfileCompletedEventArgs> CreateProfileCompleted {
            // The add and remove accessors for this event touch the same single field. Changing
            // the field's name means updating the reference in both accessors, three places in
            // each.
            add {
                System.EventHandler<CreateProfileCompletedEventArgs> inst = this.createProfileCompletedHandler;;
                System.EventHandler<CreateProfileCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // Handlers run in the order they were combined, because Combine appends value
                    // after tmp's existing entries.
                    System.EventHandler<CreateProfileCompletedEventArgs> toSet = ((System.EventHandler<CreateProfileCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.createProfileCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Any reader that copied the field before this removal keeps the earlier list. Remove
            // builds a new delegate rather than altering the one already published.
            remove {
                System.EventHandler<CreateProfileCompletedEventArgs> inst = this.createProfileCompletedHandler;;
                System.EventHandler<CreateProfileCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<CreateProfileCompletedEventArgs> toSet = ((System.EventHandler<CreateProfileCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.createProfileCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetProfileCompletedEventArgs> GetProfileCompleted {
            // Each pass allocates a fresh combined delegate. A failed pass just discards its toSet
            // and builds another from the newer base.
            add {
                System.EventHandler<GetProfileCompletedEventArgs> inst = this.getProfileCompletedHandler;;
                System.EventHandler<GetProfileCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // If value is itself a multicast delegate, all of its entries are appended in
                    // order, not the delegate as one unit.
                    System.EventHandler<GetProfileCompletedEventArgs> toSet = ((System.EventHandler<GetProfileCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getProfileCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Removing a multicast value succeeds only when its whole invocation list appears as a
            // contiguous run inside tmp's list. Otherwise tmp comes back unchanged.
            remove {
                System.EventHandler<GetProfileCompletedEventArgs> inst = this.getProfileCompletedHandler;;
                System.EventHandler<GetProfileCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<GetProfileCompletedEventArgs> toSet = ((System.EventHandler<GetProfileCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getProfileCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetProfilesCompletedEventArgs> GetProfilesCompleted {
            // The loop needs no lock because delegates are never modified in place. The only
            // shared mutation is the single reference swap done by CompareExchange.
            add {
                System.EventHandler<GetProfilesCompletedEventArgs> inst = this.getProfilesCompletedHandler;;
                System.EventHandler<GetProfilesCompletedEventArgs> tmp;
                do {
                    // tmp is reset from inst at the top of every pass, so each attempt compares
                    // against the newest value seen, not the first one read.
                    tmp = inst;;
                    System.EventHandler<GetProfilesCompletedEventArgs> toSet = ((System.EventHandler<GetProfilesCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getProfilesCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // The loop ends in the same way as add: it stops as soon as the exchange reports the
            // field held exactly tmp.
            remove {
                System.EventHandler<GetProfilesCompletedEventArgs> inst = this.getProfilesCompletedHandler;;
                System.EventHandler<GetProfilesCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<GetProfilesCompletedEventArgs> toSet = ((System.EventHandler<GetProfilesCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.getProfilesCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<AddVideoEncoderConfigurationCompletedEventArgs> AddVideoEncoderConfigurationCompleted {
            // Uses the same loop for this field. A handler added here affects only this event's
            // list, not lists held in other fields.
            add {
                System.EventHandler<AddVideoEncoderConfigurationCompletedEventArgs> inst = this.addVideoEncoderConfigurationCompletedHandler;;
                System.EventHandler<AddVideoEncoderConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<AddVideoEncoderConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddVideoEncoderConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    // Exit test worked through: if another thread stored X between the read and
                    // this call, CompareExchange returns X. X is not tmp, so inst becomes X and
                    // the next pass combines onto X.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addVideoEncoderConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Removal leaves the relative order of the remaining handlers unchanged. Only the
            // matched entries are taken out.
            remove {
                System.EventHandler<AddVideoEncoderConfigurationCompletedEventArgs> inst = this.addVideoEncoderConfigurationCompletedHandler;;
                System.EventHandler<AddVideoEncoderConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<AddVideoEncoderConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddVideoEncoderConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addVideoEncoderConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<RemoveVideoEncoderConfigurationCompletedEventArgs> RemoveVideoEncoderConfigurationCompleted {
            // ReferenceEquals is used in the exit test rather than ==. Delegate == compares
            // invocation lists by value, while CompareExchange compares identity, and the loop
            // must judge success the same way the exchange does.
            add {
                System.EventHandler<RemoveVideoEncoderConfigurationCompletedEventArgs> inst = this.removeVideoEncoderConfigurationCompletedHandler;;
                System.EventHandler<RemoveVideoEncoderConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveVideoEncoderConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveVideoEncoderConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    // When this call succeeds, the list built from tmp is the one the field holds.
                    // Adds published by other threads before that point are kept, because tmp
                    // already contained them.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeVideoEncoderConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Removal retries exactly as add does, so a remove and an add on two threads both
            // land, in whichever order their exchanges succeed.
            remove {
                System.EventHandler<RemoveVideoEncoderConfigurationCompletedEventArgs> inst = this.removeVideoEncoderConfigurationCompletedHandler;;
                System.EventHandler<RemoveVideoEncoderConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveVideoEncoderConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveVideoEncoderConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeVideoEncoderConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<AddVideoSourceConfigurationCompletedEventArgs> AddVideoSourceConfigurationCompleted {
            // Same loop as the other add accessors. Adding a handler from inside a running handler
            // only changes the field, not the list a reader has already copied.
            add {
                System.EventHandler<AddVideoSourceConfigurationCompletedEventArgs> inst = this.addVideoSourceConfigurationCompletedHandler;;
                System.EventHandler<AddVideoSourceConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // With two handlers already present, say A+B, adding C yields a new
                    // three-entry delegate A+B+C. The old A+B object stays intact for anyone still
                    // holding it.
                    System.EventHandler<AddVideoSourceConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddVideoSourceConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addVideoSourceConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // If value appears several times, only its last occurrence goes. Example: A+B+A minus
            // A leaves A+B.
            remove {
                System.EventHandler<AddVideoSourceConfigurationCompletedEventArgs> inst = this.addVideoSourceConfigurationCompletedHandler;;
                System.EventHandler<AddVideoSourceConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<AddVideoSourceConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddVideoSourceConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addVideoSourceConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<RemoveVideoSourceConfigurationCompletedEventArgs> RemoveVideoSourceConfigurationCompleted {
            // Separate field, same loop. Contention is limited to threads subscribing to or
            // unsubscribing from this one event.
            add {
                System.EventHandler<RemoveVideoSourceConfigurationCompletedEventArgs> inst = this.removeVideoSourceConfigurationCompletedHandler;;
                System.EventHandler<RemoveVideoSourceConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveVideoSourceConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveVideoSourceConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    // On success the exchange returns tmp, and that is the signal the loop checks
                    // to stop.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeVideoSourceConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Unsubscribing from an event with no handlers is allowed and leaves the field null.
            remove {
                System.EventHandler<RemoveVideoSourceConfigurationCompletedEventArgs> inst = this.removeVideoSourceConfigurationCompletedHandler;;
                System.EventHandler<RemoveVideoSourceConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveVideoSourceConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveVideoSourceConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeVideoSourceConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<AddAudioEncoderConfigurationCompletedEventArgs> AddAudioEncoderConfigurationCompleted {
            // Uses the same retry loop for its own field. Adding the same handler here and to
            // other events keeps separate entries per field.
            add {
                System.EventHandler<AddAudioEncoderConfigurationCompletedEventArgs> inst = this.addAudioEncoderConfigurationCompletedHandler;;
                System.EventHandler<AddAudioEncoderConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // Combine(null, value) returns value itself, not a copy, so the first
                    // subscriber's delegate instance becomes the field's value.
                    System.EventHandler<AddAudioEncoderConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddAudioEncoderConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addAudioEncoderConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // When the last handler is removed, the field goes back to null. A later add starts
            // again from the null case.
            remove {
                System.EventHandler<AddAudioEncoderConfigurationCompletedEventArgs> inst = this.addAudioEncoderConfigurationCompletedHandler;;
                System.EventHandler<AddAudioEncoderConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<AddAudioEncoderConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddAudioEncoderConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addAudioEncoderConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<RemoveAudioEncoderConfigurationCompletedEventArgs> RemoveAudioEncoderConfigurationCompleted {
            // Adding runs the standard loop. Threads never wait on each other; they only repeat
            // the build-and-swap step.
            add {
                System.EventHandler<RemoveAudioEncoderConfigurationCompletedEventArgs> inst = this.removeAudioEncoderConfigurationCompletedHandler;;
                System.EventHandler<RemoveAudioEncoderConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveAudioEncoderConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveAudioEncoderConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    // Exactly one of several competing exchanges against the same tmp can succeed.
                    // The others see a different prior value and loop.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeAudioEncoderConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Removal in the standard loop. A handler removed here is simply absent from any list
            // read after the successful exchange.
            remove {
                System.EventHandler<RemoveAudioEncoderConfigurationCompletedEventArgs> inst = this.removeAudioEncoderConfigurationCompletedHandler;;
                System.EventHandler<RemoveAudioEncoderConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveAudioEncoderConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveAudioEncoderConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeAudioEncoderConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<AddAudioSourceConfigurationCompletedEventArgs> AddAudioSourceConfigurationCompleted {
            // Same pattern. This event's subscriptions are kept apart from those of the matching
            // remove event that follows.
            add {
                System.EventHandler<AddAudioSourceConfigurationCompletedEventArgs> inst = this.addAudioSourceConfigurationCompletedHandler;;
                System.EventHandler<AddAudioSourceConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // Combine's result type matches this event's handler type only after the cast,
                    // which the field's declared type requires.
                    System.EventHandler<AddAudioSourceConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddAudioSourceConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addAudioSourceConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Remove returns tmp when nothing matches, so an unknown handler costs one pass and
            // leaves the field untouched.
            remove {
                System.EventHandler<AddAudioSourceConfigurationCompletedEventArgs> inst = this.addAudioSourceConfigurationCompletedHandler;;
                System.EventHandler<AddAudioSourceConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<AddAudioSourceConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddAudioSourceConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addAudioSourceConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<RemoveAudioSourceConfigurationCompletedEventArgs> RemoveAudioSourceConfigurationCompleted {
            // Same loop again, with this event's own field as the exchange target.
            add {
                System.EventHandler<RemoveAudioSourceConfigurationCompletedEventArgs> inst = this.removeAudioSourceConfigurationCompletedHandler;;
                System.EventHandler<RemoveAudioSourceConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveAudioSourceConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveAudioSourceConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    // Success is reported by identity: the prior value returned must be the exact
                    // object read into tmp.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeAudioSourceConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Removing a handler twice when it was added once does no harm. The second call finds
            // no match and stores the same list back.
            remove {
                System.EventHandler<RemoveAudioSourceConfigurationCompletedEventArgs> inst = this.removeAudioSourceConfigurationCompletedHandler;;
                System.EventHandler<RemoveAudioSourceConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveAudioSourceConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveAudioSourceConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeAudioSourceConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<AddPTZConfigurationCompletedEventArgs> AddPTZConfigurationCompleted {
            // The field for this event spells the abbreviation in mixed case, unlike the event
            // name. Both accessors refer to that spelling.
            add {
                System.EventHandler<AddPTZConfigurationCompletedEventArgs> inst = this.addPtzConfigurationCompletedHandler;;
                System.EventHandler<AddPTZConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    // Appending builds a new list each time, so the cost of an add grows with the
                    // number of handlers already present.
                    System.EventHandler<AddPTZConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddPTZConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addPtzConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Removal follows the same loop. Passing a different but equal delegate (same method
            // and target) still removes the entry.
            remove {
                System.EventHandler<AddPTZConfigurationCompletedEventArgs> inst = this.addPtzConfigurationCompletedHandler;;
                System.EventHandler<AddPTZConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<AddPTZConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddPTZConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addPtzConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<RemovePTZConfigurationCompletedEventArgs> RemovePTZConfigurationCompleted {
            // The add accessor uses the usual optimistic swap on this event's own field.
            add {
                System.EventHandler<RemovePTZConfigurationCompletedEventArgs> inst = this.removePtzConfigurationCompletedHandler;;
                System.EventHandler<RemovePTZConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemovePTZConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemovePTZConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    // When the exchange fails, inst takes the newer list, and the do-while
                    // condition sends control back to rebuild from it.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removePtzConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Same removal loop on the matching field.
            remove {
                System.EventHandler<RemovePTZConfigurationCompletedEventArgs> inst = this.removePtzConfigurationCompletedHandler;;
                System.EventHandler<RemovePTZConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemovePTZConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemovePTZConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removePtzConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<AddVideoAnalyticsConfigurationCompletedEventArgs> AddVideoAnalyticsConfigurationCompleted {
            // Subscribing follows the same read, combine, exchange and compare steps as every
            // other add accessor.
            add {
                System.EventHandler<AddVideoAnalyticsConfigurationCompletedEventArgs> inst = this.addVideoAnalyticsConfigurationCompletedHandler;;
                System.EventHandler<AddVideoAnalyticsConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<AddVideoAnalyticsConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddVideoAnalyticsConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    // The comparand is the base the new list was built from. That keeps the stored
                    // list consistent with what was appended to.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addVideoAnalyticsConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Removing follows the same steps, only with Remove in place of Combine.
            remove {
                System.EventHandler<AddVideoAnalyticsConfigurationCompletedEventArgs> inst = this.addVideoAnalyticsConfigurationCompletedHandler;;
                System.EventHandler<AddVideoAnalyticsConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<AddVideoAnalyticsConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddVideoAnalyticsConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addVideoAnalyticsConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<RemoveVideoAnalyticsConfigurationCompletedEventArgs> RemoveVideoAnalyticsConfigurationCompleted {
            // This event's add accessor runs the standard loop.
            add {
                System.EventHandler<RemoveVideoAnalyticsConfigurationCompletedEventArgs> inst = this.removeVideoAnalyticsConfigurationCompletedHandler;;
                System.EventHandler<RemoveVideoAnalyticsConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveVideoAnalyticsConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveVideoAnalyticsConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeVideoAnalyticsConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Removal in this accessor ends once its own exchange wins.
            remove {
                System.EventHandler<RemoveVideoAnalyticsConfigurationCompletedEventArgs> inst = this.removeVideoAnalyticsConfigurationCompletedHandler;;
                System.EventHandler<RemoveVideoAnalyticsConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveVideoAnalyticsConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveVideoAnalyticsConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeVideoAnalyticsConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<AddMetadataConfigurationCompletedEventArgs> AddMetadataConfigurationCompleted {
            // Uses the same lock-free add on this field. There is no ordering guarantee between
            // adds to this field and to other fields.
            add {
                System.EventHandler<AddMetadataConfigurationCompletedEventArgs> inst = this.addMetadataConfigurationCompletedHandler;;
                System.EventHandler<AddMetadataConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<AddMetadataConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddMetadataConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    // A successful exchange makes the new list visible in the field to all later
                    // reads.
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addMetadataConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // Unsubscribing here goes through the same retry loop, with Remove's
            // unchanged-on-no-match behaviour.
            remove {
                System.EventHandler<AddMetadataConfigurationCompletedEventArgs> inst = this.addMetadataConfigurationCompletedHandler;;
                System.EventHandler<AddMetadataConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<AddMetadataConfigurationCompletedEventArgs> toSet = ((System.EventHandler<AddMetadataConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.addMetadataConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<RemoveMetadataConfigurationCompletedEventArgs> RemoveMetadataConfigurationCompleted {
            // The add accessor for the last event uses the same loop and field-per-event layout as
            // all the others.
            add {
                System.EventHandler<RemoveMetadataConfigurationCompletedEventArgs> inst = this.removeMetadataConfigurationCompletedHandler;;
                System.EventHandler<RemoveMetadataConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveMetadataConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveMetadataConfigurationCompletedEventArgs>)(System.Delegate.Combine(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeMetadataConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
            // The final remove accessor mirrors its add. Once every handler is removed, the field
            // returns to null.
            remove {
                System.EventHandler<RemoveMetadataConfigurationCompletedEventArgs> inst = this.removeMetadataConfigurationCompletedHandler;;
                System.EventHandler<RemoveMetadataConfigurationCompletedEventArgs> tmp;
                do {
                    tmp = inst;;
                    System.EventHandler<RemoveMetadataConfigurationCompletedEventArgs> toSet = ((System.EventHandler<RemoveMetadataConfigurationCompletedEventArgs>)(System.Delegate.Remove(tmp, value)));;
                    inst = System.Threading.Interlocked.CompareExchange(ref this.removeMetadataConfigurationCompletedHandler, toSet, tmp);
                }
                while ((object.ReferenceEquals(inst, tmp) == false));
            }
        }
    }
}
