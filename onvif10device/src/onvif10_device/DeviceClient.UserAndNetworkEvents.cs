/*
 * Keeps the subscriber lists for DeviceClient's completion events, which cover user, WSDL,
 * capability, hostname, DNS, NTP, dynamic DNS, network interface, protocol and default gateway
 * calls. Each event has its own private delegate field. Each event has hand-written add and remove
 * accessors that never take a lock. They read the field, build a new combined or reduced delegate,
 * and publish it with Interlocked.CompareExchange, retrying if another thread replaced the field
 * in between. Because delegates are immutable, a thread that already read a field keeps the list
 * it read, while later reads see the newly published one. A field is null until its first handler
 * is added and becomes null again once its last handler is removed.
 */
namespace onvif10_device {
    
    
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        
        /// <summary>
        /// Backs GetRemoteUserCompleted. It holds the whole invocation list, or null when nothing
        /// is subscribed, and the accessors replace it as a unit rather than editing it.
        /// </summary>
        private System.EventHandler<GetRemoteUserCompletedEventArgs> getRemoteUserHandler;
        
        /// <summary>
        /// Invocation list for SetRemoteUserCompleted; only that event's compare-exchange loops
        /// write it.
        /// </summary>
        private System.EventHandler<SetRemoteUserCompletedEventArgs> setRemoteUserHandler;
        
        /// <summary>
        /// Subscribers of GetUsersCompleted, in the order their add swaps succeeded; the same
        /// handler may appear more than once.
        /// </summary>
        private System.EventHandler<GetUsersCompletedEventArgs> getUsersHandler;
        
        /// <summary>
        /// Current list for CreateUsersCompleted; null until the first successful add.
        /// </summary>
        private System.EventHandler<CreateUsersCompletedEventArgs> createUsersHandler;
        
        /// <summary>
        /// Handler list behind DeleteUsersCompleted, swapped atomically by its add and remove
        /// accessors.
        /// </summary>
        private System.EventHandler<DeleteUsersCompletedEventArgs> deleteUsersHandler;
        
        /// <summary>
        /// Backing delegate for SetUserCompleted; it goes back to null when its last handler is
        /// removed.
        /// </summary>
        private System.EventHandler<SetUserCompletedEventArgs> setUserHandler;
        
        /// <summary>
        /// List for GetWsdlUrlCompleted; each change publishes a new delegate instance into this
        /// field.
        /// </summary>
        private System.EventHandler<GetWsdlUrlCompletedEventArgs> getWsdlUrlHandler;
        
        /// <summary>
        /// Backs GetCapabilitiesCompleted; it holds null or a finished immutable delegate, never
        /// one being built.
        /// </summary>
        private System.EventHandler<GetCapabilitiesCompletedEventArgs> getCapabilitiesHandler;
        
        /// <summary>
        /// Subscriber list for GetHostnameCompleted, read once per accessor call as the first
        /// snapshot for its swap.
        /// </summary>
        private System.EventHandler<GetHostnameCompletedEventArgs> getHostnameHandler;
        
        /// <summary>
        /// Backing field for SetHostnameCompleted; null here means no handler is attached.
        /// </summary>
        private System.EventHandler<SetHostnameCompletedEventArgs> setHostnameHandler;
        
        /// <summary>
        /// Handlers for SetHostnameFromDHCPCompleted, the only field that event's accessors read or
        /// swap.
        /// </summary>
        private System.EventHandler<SetHostnameFromDHCPCompletedEventArgs> setHostnameFromDhcpHandler;
        
        /// <summary>
        /// Backs GetDNSCompleted; duplicates are kept, one entry per successful add.
        /// </summary>
        private System.EventHandler<GetDNSCompletedEventArgs> getDnsHandler;
        
        /// <summary>
        /// Invocation list of SetDNSCompleted, replaced whole on each add or remove.
        /// </summary>
        private System.EventHandler<SetDNSCompletedEventArgs> setDnsHandler;
        
        /// <summary>
        /// Subscribers of GetNTPCompleted, or null when there are none.
        /// </summary>
        private System.EventHandler<GetNTPCompletedEventArgs> getNtpHandler;
        
        /// <summary>
        /// Backs SetNTPCompleted; only the compare-exchange loops for that event write it.
        /// </summary>
        private System.EventHandler<SetNTPCompletedEventArgs> setNtpHandler;
        
        /// <summary>
        /// Handler list for GetDynamicDNSCompleted; a remove that finds no match leaves this
        /// reference as it was.
        /// </summary>
        private System.EventHandler<GetDynamicDNSCompletedEventArgs> getDynamicDnsHandler;
        
        /// <summary>
        /// Backs SetDynamicDNSCompleted and holds its subscribers in the order they were added.
        /// </summary>
        private System.EventHandler<SetDynamicDNSCompletedEventArgs> setDynamicDnsHandler;
        
        /// <summary>
        /// Current subscribers of GetNetworkInterfacesCompleted, or null; a handler runs once for
        /// each time it appears in the list.
        /// </summary>
        private System.EventHandler<GetNetworkInterfacesCompletedEventArgs> getNetworkInterfacesHandler;
        
        /// <summary>
        /// Backs SetNetworkInterfacesCompleted; changing it never waits on a lock.
        /// </summary>
        private System.EventHandler<SetNetworkInterfacesCompletedEventArgs> setNetworkInterfacesHandler;
        
        /// <summary>
        /// List behind GetNetworkProtocolsCompleted, published atomically by its accessors.
        /// </summary>
        private System.EventHandler<GetNetworkProtocolsCompletedEventArgs> getNetworkProtocolsHandler;
        
        /// <summary>
        /// Backs SetNetworkProtocolsCompleted; it is independent of every other handler field here.
        /// </summary>
        private System.EventHandler<SetNetworkProtocolsCompletedEventArgs> setNetworkProtocolsHandler;
        
        /// <summary>
        /// Subscribers of GetNetworkDefaultGatewayCompleted; when a handler is removed its slot
        /// disappears and the later entries keep their order.
        /// </summary>
        private System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs> getNetworkDefaultGatewayHandler;
        
        /// <summary>
        /// Backs SetNetworkDefaultGatewayCompleted and follows the same null-when-empty rule as the
        /// other handler fields.
        /// </summary>
        private System.EventHandler<SetNetworkDefaultGatewayCompletedEventArgs> setNetworkDefaultGatewayHandler;
        
        /// <remarks/>
        public event System.EventHandler<GetRemoteUserCompletedEventArgs> GetRemoteUserCompleted {
            // Adds value without a lock: take a snapshot of the field, build the combined list,
            // and swap it in only if the field still holds the snapshot. A pass fails when another
            // thread published a different list between the read and the swap. The loop then
            // rebuilds from the value CompareExchange found, so neither subscription is lost.
            add {
                System.EventHandler<GetRemoteUserCompletedEventArgs> GetRemoteUserCompleted2;
                // The first snapshot is read once, outside the loop. Each retry reuses the value
                // CompareExchange just returned instead of reading the field again.
                System.EventHandler<GetRemoteUserCompletedEventArgs> GetRemoteUserCompleted3 = this.getRemoteUserHandler;
                do {
                    GetRemoteUserCompleted2 = GetRemoteUserCompleted3;
                    // Combine never alters GetRemoteUserCompleted2; it returns a new delegate.
                    // With an empty (null) field the result is value itself. A null value gives
                    // back the snapshot, so the swap succeeds with no change.
                    System.EventHandler<GetRemoteUserCompletedEventArgs> GetRemoteUserCompleted4 = ((System.EventHandler<GetRemoteUserCompletedEventArgs>)(System.Delegate.Combine(GetRemoteUserCompleted2, value)));
                    // CompareExchange writes the new list only if the field still holds the
                    // snapshot by reference. In every case it returns what the field held, and the
                    // loop condition checks that value.
                    GetRemoteUserCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getRemoteUserHandler, GetRemoteUserCompleted4, GetRemoteUserCompleted2);
                }
                while ((GetRemoteUserCompleted3 != GetRemoteUserCompleted2));
            }
            // Removal uses the same retry loop as add, with Delegate.Remove in place of
            // Delegate.Combine.
            remove {
                System.EventHandler<GetRemoteUserCompletedEventArgs> GetRemoteUserCompleted2;
                System.EventHandler<GetRemoteUserCompletedEventArgs> GetRemoteUserCompleted3 = this.getRemoteUserHandler;
                do {
                    GetRemoteUserCompleted2 = GetRemoteUserCompleted3;
                    // Remove drops the last occurrence of value from the snapshot. Example: with
                    // handlers A, B, A subscribed, removing A leaves A, B. If value isn't in the
                    // list the snapshot comes back unchanged, and removing the only handler gives
                    // null.
                    System.EventHandler<GetRemoteUserCompletedEventArgs> GetRemoteUserCompleted4 = ((System.EventHandler<GetRemoteUserCompletedEventArgs>)(System.Delegate.Remove(GetRemoteUserCompleted2, value)));
                    GetRemoteUserCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getRemoteUserHandler, GetRemoteUserCompleted4, GetRemoteUserCompleted2);
                }
                while ((GetRemoteUserCompleted3 != GetRemoteUserCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetRemoteUserCompletedEventArgs> SetRemoteUserCompleted {
            // Same lock-free add as GetRemoteUserCompleted, against setRemoteUserHandler. Trace of
            // a race: threads T1 and T2 both read null. T1 swaps in H1; CompareExchange returns
            // null, so T1 exits. T2's CompareExchange then returns H1, not its null snapshot, so
            // T2 loops, combines H1 with H2 and publishes H1, H2.
            add {
                System.EventHandler<SetRemoteUserCompletedEventArgs> SetRemoteUserCompleted2;
                System.EventHandler<SetRemoteUserCompletedEventArgs> SetRemoteUserCompleted3 = this.setRemoteUserHandler;
                do {
                    SetRemoteUserCompleted2 = SetRemoteUserCompleted3;
                    System.EventHandler<SetRemoteUserCompletedEventArgs> SetRemoteUserCompleted4 = ((System.EventHandler<SetRemoteUserCompletedEventArgs>)(System.Delegate.Combine(SetRemoteUserCompleted2, value)));
                    // A failed swap leaves setRemoteUserHandler untouched, and the combined
                    // delegate built on this pass is discarded.
                    SetRemoteUserCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setRemoteUserHandler, SetRemoteUserCompleted4, SetRemoteUserCompleted2);
                }
                while ((SetRemoteUserCompleted3 != SetRemoteUserCompleted2));
            }
            // Retry-based removal from setRemoteUserHandler. Removing a handler that was never
            // added changes nothing: Remove returns the snapshot itself, and the swap stores that
            // same reference back.
            remove {
                System.EventHandler<SetRemoteUserCompletedEventArgs> SetRemoteUserCompleted2;
                System.EventHandler<SetRemoteUserCompletedEventArgs> SetRemoteUserCompleted3 = this.setRemoteUserHandler;
                do {
                    SetRemoteUserCompleted2 = SetRemoteUserCompleted3;
                    System.EventHandler<SetRemoteUserCompletedEventArgs> SetRemoteUserCompleted4 = ((System.EventHandler<SetRemoteUserCompletedEventArgs>)(System.Delegate.Remove(SetRemoteUserCompleted2, value)));
                    SetRemoteUserCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setRemoteUserHandler, SetRemoteUserCompleted4, SetRemoteUserCompleted2);
                }
                while ((SetRemoteUserCompleted3 != SetRemoteUserCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetUsersCompletedEventArgs> GetUsersCompleted {
            // Subscribing the same handler twice to GetUsersCompleted keeps both entries, because
            // Combine appends without checking for duplicates. That handler then runs twice each
            // time getUsersHandler is invoked.
            add {
                System.EventHandler<GetUsersCompletedEventArgs> GetUsersCompleted2;
                System.EventHandler<GetUsersCompletedEventArgs> GetUsersCompleted3 = this.getUsersHandler;
                do {
                    GetUsersCompleted2 = GetUsersCompleted3;
                    // Entries keep their add order: if H1 is added and then H2, the combined list
                    // calls H1 before H2.
                    System.EventHandler<GetUsersCompletedEventArgs> GetUsersCompleted4 = ((System.EventHandler<GetUsersCompletedEventArgs>)(System.Delegate.Combine(GetUsersCompleted2, value)));
                    GetUsersCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getUsersHandler, GetUsersCompleted4, GetUsersCompleted2);
                }
                while ((GetUsersCompleted3 != GetUsersCompleted2));
            }
            // After two adds of the same handler, one removal leaves one copy in getUsersHandler;
            // a second removal is needed to clear it.
            remove {
                System.EventHandler<GetUsersCompletedEventArgs> GetUsersCompleted2;
                System.EventHandler<GetUsersCompletedEventArgs> GetUsersCompleted3 = this.getUsersHandler;
                do {
                    GetUsersCompleted2 = GetUsersCompleted3;
                    // Remove matches by delegate equality. A new delegate over the same method and
                    // target removes an earlier subscription; a delegate for a different method or
                    // target does not.
                    System.EventHandler<GetUsersCompletedEventArgs> GetUsersCompleted4 = ((System.EventHandler<GetUsersCompletedEventArgs>)(System.Delegate.Remove(GetUsersCompleted2, value)));
                    GetUsersCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getUsersHandler, GetUsersCompleted4, GetUsersCompleted2);
                }
                while ((GetUsersCompleted3 != GetUsersCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<CreateUsersCompletedEventArgs> CreateUsersCompleted {
            // Subscribes to CreateUsersCompleted through createUsersHandler with the same
            // compare-and-swap loop. The loop repeats only while other threads keep changing this
            // one field, and it ends on the first pass that finds the field unchanged.
            add {
                System.EventHandler<CreateUsersCompletedEventArgs> CreateUsersCompleted2;
                System.EventHandler<CreateUsersCompletedEventArgs> CreateUsersCompleted3 = this.createUsersHandler;
                do {
                    CreateUsersCompleted2 = CreateUsersCompleted3;
                    System.EventHandler<CreateUsersCompletedEventArgs> CreateUsersCompleted4 = ((System.EventHandler<CreateUsersCompletedEventArgs>)(System.Delegate.Combine(CreateUsersCompleted2, value)));
                    // The third argument is the comparand: the swap happens only when
                    // createUsersHandler still references CreateUsersCompleted2.
                    CreateUsersCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.createUsersHandler, CreateUsersCompleted4, CreateUsersCompleted2);
                }
                while ((CreateUsersCompleted3 != CreateUsersCompleted2));
            }
            // Removing from createUsersHandler builds the reduced list from a private snapshot, so
            // a thread that read the field earlier keeps the full list it already holds.
            remove {
                System.EventHandler<CreateUsersCompletedEventArgs> CreateUsersCompleted2;
                System.EventHandler<CreateUsersCompletedEventArgs> CreateUsersCompleted3 = this.createUsersHandler;
                do {
                    CreateUsersCompleted2 = CreateUsersCompleted3;
                    System.EventHandler<CreateUsersCompletedEventArgs> CreateUsersCompleted4 = ((System.EventHandler<CreateUsersCompletedEventArgs>)(System.Delegate.Remove(CreateUsersCompleted2, value)));
                    CreateUsersCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.createUsersHandler, CreateUsersCompleted4, CreateUsersCompleted2);
                }
                while ((CreateUsersCompleted3 != CreateUsersCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<DeleteUsersCompletedEventArgs> DeleteUsersCompleted {
            // Adds a handler to deleteUsersHandler. The variable ending in 2 is the snapshot this
            // pass works from. The one ending in 3 is what the field held at the swap, and the one
            // ending in 4 is the candidate list.
            add {
                System.EventHandler<DeleteUsersCompletedEventArgs> DeleteUsersCompleted2;
                System.EventHandler<DeleteUsersCompletedEventArgs> DeleteUsersCompleted3 = this.deleteUsersHandler;
                do {
                    DeleteUsersCompleted2 = DeleteUsersCompleted3;
                    System.EventHandler<DeleteUsersCompletedEventArgs> DeleteUsersCompleted4 = ((System.EventHandler<DeleteUsersCompletedEventArgs>)(System.Delegate.Combine(DeleteUsersCompleted2, value)));
                    DeleteUsersCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.deleteUsersHandler, DeleteUsersCompleted4, DeleteUsersCompleted2);
                }
                while ((DeleteUsersCompleted3 != DeleteUsersCompleted2));
            }
            // Remove counterpart for DeleteUsersCompleted. When value is itself a multicast list,
            // Remove takes out that run of entries only where it appears contiguously in the
            // snapshot; otherwise nothing changes.
            remove {
                System.EventHandler<DeleteUsersCompletedEventArgs> DeleteUsersCompleted2;
                System.EventHandler<DeleteUsersCompletedEventArgs> DeleteUsersCompleted3 = this.deleteUsersHandler;
                do {
                    DeleteUsersCompleted2 = DeleteUsersCompleted3;
                    System.EventHandler<DeleteUsersCompletedEventArgs> DeleteUsersCompleted4 = ((System.EventHandler<DeleteUsersCompletedEventArgs>)(System.Delegate.Remove(DeleteUsersCompleted2, value)));
                    DeleteUsersCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.deleteUsersHandler, DeleteUsersCompleted4, DeleteUsersCompleted2);
                }
                while ((DeleteUsersCompleted3 != DeleteUsersCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetUserCompletedEventArgs> SetUserCompleted {
            // Lock-free subscribe for SetUserCompleted. Nothing here blocks, and a handler added
            // while another thread removes a different one is still present once both loops
            // finish.
            add {
                System.EventHandler<SetUserCompletedEventArgs> SetUserCompleted2;
                System.EventHandler<SetUserCompletedEventArgs> SetUserCompleted3 = this.setUserHandler;
                do {
                    SetUserCompleted2 = SetUserCompleted3;
                    System.EventHandler<SetUserCompletedEventArgs> SetUserCompleted4 = ((System.EventHandler<SetUserCompletedEventArgs>)(System.Delegate.Combine(SetUserCompleted2, value)));
                    // Returns the field's value from before the call; if it equals
                    // SetUserCompleted2, setUserHandler now holds SetUserCompleted4.
                    SetUserCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setUserHandler, SetUserCompleted4, SetUserCompleted2);
                }
                while ((SetUserCompleted3 != SetUserCompleted2));
            }
            // Unsubscribes from setUserHandler. Example trace: the field holds H1, H2. Removing H1
            // yields the single-entry list H2, which is published if no other thread changed the
            // field in the meantime.
            remove {
                System.EventHandler<SetUserCompletedEventArgs> SetUserCompleted2;
                System.EventHandler<SetUserCompletedEventArgs> SetUserCompleted3 = this.setUserHandler;
                do {
                    SetUserCompleted2 = SetUserCompleted3;
                    // The cast is needed because Delegate.Remove returns System.Delegate.
                    System.EventHandler<SetUserCompletedEventArgs> SetUserCompleted4 = ((System.EventHandler<SetUserCompletedEventArgs>)(System.Delegate.Remove(SetUserCompleted2, value)));
                    SetUserCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setUserHandler, SetUserCompleted4, SetUserCompleted2);
                }
                while ((SetUserCompleted3 != SetUserCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetWsdlUrlCompletedEventArgs> GetWsdlUrlCompleted {
            // Subscribes to GetWsdlUrlCompleted. The field is changed only through the atomic
            // swap, so handlers added from several threads at once all end up in
            // getWsdlUrlHandler. They appear in the order their swaps succeeded.
            add {
                System.EventHandler<GetWsdlUrlCompletedEventArgs> GetWsdlUrlCompleted2;
                System.EventHandler<GetWsdlUrlCompletedEventArgs> GetWsdlUrlCompleted3 = this.getWsdlUrlHandler;
                do {
                    GetWsdlUrlCompleted2 = GetWsdlUrlCompleted3;
                    // Delegate.Combine also returns System.Delegate, hence the cast back to the
                    // event's handler type.
                    System.EventHandler<GetWsdlUrlCompletedEventArgs> GetWsdlUrlCompleted4 = ((System.EventHandler<GetWsdlUrlCompletedEventArgs>)(System.Delegate.Combine(GetWsdlUrlCompleted2, value)));
                    GetWsdlUrlCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getWsdlUrlHandler, GetWsdlUrlCompleted4, GetWsdlUrlCompleted2);
                }
                while ((GetWsdlUrlCompleted3 != GetWsdlUrlCompleted2));
            }
            // Removal for getWsdlUrlHandler. Removing the last remaining handler stores null, so
            // the field returns to its unsubscribed state.
            remove {
                System.EventHandler<GetWsdlUrlCompletedEventArgs> GetWsdlUrlCompleted2;
                System.EventHandler<GetWsdlUrlCompletedEventArgs> GetWsdlUrlCompleted3 = this.getWsdlUrlHandler;
                do {
                    GetWsdlUrlCompleted2 = GetWsdlUrlCompleted3;
                    System.EventHandler<GetWsdlUrlCompletedEventArgs> GetWsdlUrlCompleted4 = ((System.EventHandler<GetWsdlUrlCompletedEventArgs>)(System.Delegate.Remove(GetWsdlUrlCompleted2, value)));
                    // If another add or remove landed first, CompareExchange returns that newer
                    // list and the next pass applies Remove to it instead.
                    GetWsdlUrlCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getWsdlUrlHandler, GetWsdlUrlCompleted4, GetWsdlUrlCompleted2);
                }
                while ((GetWsdlUrlCompleted3 != GetWsdlUrlCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetCapabilitiesCompletedEventArgs> GetCapabilitiesCompleted {
            // Adds to getCapabilitiesHandler. Each pass allocates a new delegate, so contention
            // costs extra passes and allocations. A failed pass only throws away its own candidate
            // list.
            add {
                System.EventHandler<GetCapabilitiesCompletedEventArgs> GetCapabilitiesCompleted2;
                System.EventHandler<GetCapabilitiesCompletedEventArgs> GetCapabilitiesCompleted3 = this.getCapabilitiesHandler;
                do {
                    GetCapabilitiesCompleted2 = GetCapabilitiesCompleted3;
                    System.EventHandler<GetCapabilitiesCompletedEventArgs> GetCapabilitiesCompleted4 = ((System.EventHandler<GetCapabilitiesCompletedEventArgs>)(System.Delegate.Combine(GetCapabilitiesCompleted2, value)));
                    GetCapabilitiesCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getCapabilitiesHandler, GetCapabilitiesCompleted4, GetCapabilitiesCompleted2);
                }
                while ((GetCapabilitiesCompleted3 != GetCapabilitiesCompleted2));
            }
            // Unsubscribes from GetCapabilitiesCompleted with the same sequence as the other
            // remove accessors here: take a snapshot, reduce it, then compare-exchange.
            remove {
                System.EventHandler<GetCapabilitiesCompletedEventArgs> GetCapabilitiesCompleted2;
                System.EventHandler<GetCapabilitiesCompletedEventArgs> GetCapabilitiesCompleted3 = this.getCapabilitiesHandler;
                do {
                    GetCapabilitiesCompleted2 = GetCapabilitiesCompleted3;
                    // Example: a snapshot of H1, H2, H3 with value H2 gives H1, H3. A value of H4
                    // gives back the snapshot itself.
                    System.EventHandler<GetCapabilitiesCompletedEventArgs> GetCapabilitiesCompleted4 = ((System.EventHandler<GetCapabilitiesCompletedEventArgs>)(System.Delegate.Remove(GetCapabilitiesCompleted2, value)));
                    GetCapabilitiesCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getCapabilitiesHandler, GetCapabilitiesCompleted4, GetCapabilitiesCompleted2);
                }
                while ((GetCapabilitiesCompleted3 != GetCapabilitiesCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetHostnameCompletedEventArgs> GetHostnameCompleted {
            // Subscribe for GetHostnameCompleted. Trace: the field holds H1 and value is H2.
            // Combine gives H1, H2, and CompareExchange finds H1 still there, stores the new list
            // and returns H1. That equals the snapshot, so the loop exits after one pass.
            add {
                System.EventHandler<GetHostnameCompletedEventArgs> GetHostnameCompleted2;
                System.EventHandler<GetHostnameCompletedEventArgs> GetHostnameCompleted3 = this.getHostnameHandler;
                do {
                    GetHostnameCompleted2 = GetHostnameCompleted3;
                    System.EventHandler<GetHostnameCompletedEventArgs> GetHostnameCompleted4 = ((System.EventHandler<GetHostnameCompletedEventArgs>)(System.Delegate.Combine(GetHostnameCompleted2, value)));
                    // Publishes GetHostnameCompleted4 only when getHostnameHandler is still the
                    // snapshot. Otherwise it returns the newer list for the retry.
                    GetHostnameCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getHostnameHandler, GetHostnameCompleted4, GetHostnameCompleted2);
                }
                while ((GetHostnameCompleted3 != GetHostnameCompleted2));
            }
            // Unsubscribe for GetHostnameCompleted. Trace: the field holds H1, H2, value is H2,
            // and another thread adds H3 mid-pass. The swap fails and returns H1, H2, H3, so the
            // retry removes H2 from that list and publishes H1, H3.
            remove {
                System.EventHandler<GetHostnameCompletedEventArgs> GetHostnameCompleted2;
                System.EventHandler<GetHostnameCompletedEventArgs> GetHostnameCompleted3 = this.getHostnameHandler;
                do {
                    GetHostnameCompleted2 = GetHostnameCompleted3;
                    System.EventHandler<GetHostnameCompletedEventArgs> GetHostnameCompleted4 = ((System.EventHandler<GetHostnameCompletedEventArgs>)(System.Delegate.Remove(GetHostnameCompleted2, value)));
                    GetHostnameCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getHostnameHandler, GetHostnameCompleted4, GetHostnameCompleted2);
                }
                while ((GetHostnameCompleted3 != GetHostnameCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetHostnameCompletedEventArgs> SetHostnameCompleted {
            // Adds to setHostnameHandler. On an empty field the first pass combines null with
            // value, which yields value, so the first subscriber is stored as it is rather than
            // wrapped in a new list.
            add {
                System.EventHandler<SetHostnameCompletedEventArgs> SetHostnameCompleted2;
                System.EventHandler<SetHostnameCompletedEventArgs> SetHostnameCompleted3 = this.setHostnameHandler;
                do {
                    SetHostnameCompleted2 = SetHostnameCompleted3;
                    System.EventHandler<SetHostnameCompletedEventArgs> SetHostnameCompleted4 = ((System.EventHandler<SetHostnameCompletedEventArgs>)(System.Delegate.Combine(SetHostnameCompleted2, value)));
                    SetHostnameCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setHostnameHandler, SetHostnameCompleted4, SetHostnameCompleted2);
                }
                while ((SetHostnameCompleted3 != SetHostnameCompleted2));
            }
            // Removing from setHostnameHandler when the field is null leaves it null: Remove on a
            // null source returns null, and the swap from null to null succeeds.
            remove {
                System.EventHandler<SetHostnameCompletedEventArgs> SetHostnameCompleted2;
                System.EventHandler<SetHostnameCompletedEventArgs> SetHostnameCompleted3 = this.setHostnameHandler;
                do {
                    SetHostnameCompleted2 = SetHostnameCompleted3;
                    System.EventHandler<SetHostnameCompletedEventArgs> SetHostnameCompleted4 = ((System.EventHandler<SetHostnameCompletedEventArgs>)(System.Delegate.Remove(SetHostnameCompleted2, value)));
                    SetHostnameCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setHostnameHandler, SetHostnameCompleted4, SetHostnameCompleted2);
                }
                while ((SetHostnameCompleted3 != SetHostnameCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetHostnameFromDHCPCompletedEventArgs> SetHostnameFromDHCPCompleted {
            // Subscribe accessor for SetHostnameFromDHCPCompleted. It writes only
            // setHostnameFromDhcpHandler, so contention on other events' fields never makes it
            // retry.
            add {
                System.EventHandler<SetHostnameFromDHCPCompletedEventArgs> SetHostnameFromDHCPCompleted2;
                System.EventHandler<SetHostnameFromDHCPCompletedEventArgs> SetHostnameFromDHCPCompleted3 = this.setHostnameFromDhcpHandler;
                do {
                    SetHostnameFromDHCPCompleted2 = SetHostnameFromDHCPCompleted3;
                    // Combine places value after the snapshot's existing entries.
                    System.EventHandler<SetHostnameFromDHCPCompletedEventArgs> SetHostnameFromDHCPCompleted4 = ((System.EventHandler<SetHostnameFromDHCPCompletedEventArgs>)(System.Delegate.Combine(SetHostnameFromDHCPCompleted2, value)));
                    SetHostnameFromDHCPCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setHostnameFromDhcpHandler, SetHostnameFromDHCPCompleted4, SetHostnameFromDHCPCompleted2);
                }
                while ((SetHostnameFromDHCPCompleted3 != SetHostnameFromDHCPCompleted2));
            }
            // Unsubscribe accessor that writes only setHostnameFromDhcpHandler. The same delegate
            // attached to a different event in this class stays attached there.
            remove {
                System.EventHandler<SetHostnameFromDHCPCompletedEventArgs> SetHostnameFromDHCPCompleted2;
                System.EventHandler<SetHostnameFromDHCPCompletedEventArgs> SetHostnameFromDHCPCompleted3 = this.setHostnameFromDhcpHandler;
                do {
                    SetHostnameFromDHCPCompleted2 = SetHostnameFromDHCPCompleted3;
                    System.EventHandler<SetHostnameFromDHCPCompletedEventArgs> SetHostnameFromDHCPCompleted4 = ((System.EventHandler<SetHostnameFromDHCPCompletedEventArgs>)(System.Delegate.Remove(SetHostnameFromDHCPCompleted2, value)));
                    SetHostnameFromDHCPCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setHostnameFromDhcpHandler, SetHostnameFromDHCPCompleted4, SetHostnameFromDHCPCompleted2);
                }
                while ((SetHostnameFromDHCPCompleted3 != SetHostnameFromDHCPCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetDNSCompletedEventArgs> GetDNSCompleted {
            // Adds a GetDNSCompleted handler to getDnsHandler. Trace with three racing adders and
            // no other writers: each losing pass gets a longer list back from CompareExchange and
            // retries. Each thread therefore needs at most three passes, and all three handlers
            // end up stored.
            add {
                System.EventHandler<GetDNSCompletedEventArgs> GetDNSCompleted2;
                System.EventHandler<GetDNSCompletedEventArgs> GetDNSCompleted3 = this.getDnsHandler;
                do {
                    GetDNSCompleted2 = GetDNSCompleted3;
                    System.EventHandler<GetDNSCompletedEventArgs> GetDNSCompleted4 = ((System.EventHandler<GetDNSCompletedEventArgs>)(System.Delegate.Combine(GetDNSCompleted2, value)));
                    // Losing this race costs only a retry: getDnsHandler keeps the winner's list,
                    // and the next pass combines value into it.
                    GetDNSCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getDnsHandler, GetDNSCompleted4, GetDNSCompleted2);
                }
                while ((GetDNSCompleted3 != GetDNSCompleted2));
            }
            // Unsubscribe for GetDNSCompleted. An unsubscribe that finishes before the matching
            // subscribe finds nothing to remove, so the later add leaves the handler attached.
            remove {
                System.EventHandler<GetDNSCompletedEventArgs> GetDNSCompleted2;
                System.EventHandler<GetDNSCompletedEventArgs> GetDNSCompleted3 = this.getDnsHandler;
                do {
                    GetDNSCompleted2 = GetDNSCompleted3;
                    System.EventHandler<GetDNSCompletedEventArgs> GetDNSCompleted4 = ((System.EventHandler<GetDNSCompletedEventArgs>)(System.Delegate.Remove(GetDNSCompleted2, value)));
                    GetDNSCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getDnsHandler, GetDNSCompleted4, GetDNSCompleted2);
                }
                while ((GetDNSCompleted3 != GetDNSCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetDNSCompletedEventArgs> SetDNSCompleted {
            // Subscribe for SetDNSCompleted. When value is itself a multicast delegate, Combine
            // appends all its entries: H1 plus the list H2, H3 gives H1, H2, H3.
            add {
                System.EventHandler<SetDNSCompletedEventArgs> SetDNSCompleted2;
                System.EventHandler<SetDNSCompletedEventArgs> SetDNSCompleted3 = this.setDnsHandler;
                do {
                    SetDNSCompleted2 = SetDNSCompleted3;
                    System.EventHandler<SetDNSCompletedEventArgs> SetDNSCompleted4 = ((System.EventHandler<SetDNSCompletedEventArgs>)(System.Delegate.Combine(SetDNSCompleted2, value)));
                    SetDNSCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setDnsHandler, SetDNSCompleted4, SetDNSCompleted2);
                }
                while ((SetDNSCompleted3 != SetDNSCompleted2));
            }
            // Unsubscribe for SetDNSCompleted. A null value changes nothing, because Remove
            // returns the snapshot and the swap stores it back.
            remove {
                System.EventHandler<SetDNSCompletedEventArgs> SetDNSCompleted2;
                System.EventHandler<SetDNSCompletedEventArgs> SetDNSCompleted3 = this.setDnsHandler;
                do {
                    SetDNSCompleted2 = SetDNSCompleted3;
                    // A multicast value is removed only as a contiguous run. Taking H1, H3 from
                    // H1, H2, H3 finds no match and returns the list unchanged.
                    System.EventHandler<SetDNSCompletedEventArgs> SetDNSCompleted4 = ((System.EventHandler<SetDNSCompletedEventArgs>)(System.Delegate.Remove(SetDNSCompleted2, value)));
                    SetDNSCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setDnsHandler, SetDNSCompleted4, SetDNSCompleted2);
                }
                while ((SetDNSCompleted3 != SetDNSCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetNTPCompletedEventArgs> GetNTPCompleted {
            // Subscribe accessor for GetNTPCompleted. The number of passes grows only with the
            // number of other successful changes to getNtpHandler during the call; without
            // contention it takes one pass.
            add {
                System.EventHandler<GetNTPCompletedEventArgs> GetNTPCompleted2;
                System.EventHandler<GetNTPCompletedEventArgs> GetNTPCompleted3 = this.getNtpHandler;
                do {
                    GetNTPCompleted2 = GetNTPCompleted3;
                    System.EventHandler<GetNTPCompletedEventArgs> GetNTPCompleted4 = ((System.EventHandler<GetNTPCompletedEventArgs>)(System.Delegate.Combine(GetNTPCompleted2, value)));
                    GetNTPCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getNtpHandler, GetNTPCompleted4, GetNTPCompleted2);
                }
                while ((GetNTPCompleted3 != GetNTPCompleted2));
            }
            // Unsubscribe accessor for GetNTPCompleted. Given H1, H2, H1, H2 and a value of H1,
            // H2, Remove drops the last matching run and leaves H1, H2.
            remove {
                System.EventHandler<GetNTPCompletedEventArgs> GetNTPCompleted2;
                System.EventHandler<GetNTPCompletedEventArgs> GetNTPCompleted3 = this.getNtpHandler;
                do {
                    GetNTPCompleted2 = GetNTPCompleted3;
                    System.EventHandler<GetNTPCompletedEventArgs> GetNTPCompleted4 = ((System.EventHandler<GetNTPCompletedEventArgs>)(System.Delegate.Remove(GetNTPCompleted2, value)));
                    GetNTPCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getNtpHandler, GetNTPCompleted4, GetNTPCompleted2);
                }
                while ((GetNTPCompleted3 != GetNTPCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetNTPCompletedEventArgs> SetNTPCompleted {
            // Adds a SetNTPCompleted handler. The locals belong to each call, so two threads
            // running this accessor share only setNtpHandler itself.
            add {
                System.EventHandler<SetNTPCompletedEventArgs> SetNTPCompleted2;
                System.EventHandler<SetNTPCompletedEventArgs> SetNTPCompleted3 = this.setNtpHandler;
                do {
                    SetNTPCompleted2 = SetNTPCompleted3;
                    System.EventHandler<SetNTPCompletedEventArgs> SetNTPCompleted4 = ((System.EventHandler<SetNTPCompletedEventArgs>)(System.Delegate.Combine(SetNTPCompleted2, value)));
                    // Only the field's reference is swapped; the delegate objects are not modified
                    // after Combine returns them.
                    SetNTPCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setNtpHandler, SetNTPCompleted4, SetNTPCompleted2);
                }
                while ((SetNTPCompleted3 != SetNTPCompleted2));
            }
            // Removes a SetNTPCompleted handler. A remove and an add racing on setNtpHandler both
            // take effect, in whichever order their swaps succeed.
            remove {
                System.EventHandler<SetNTPCompletedEventArgs> SetNTPCompleted2;
                System.EventHandler<SetNTPCompletedEventArgs> SetNTPCompleted3 = this.setNtpHandler;
                do {
                    SetNTPCompleted2 = SetNTPCompleted3;
                    System.EventHandler<SetNTPCompletedEventArgs> SetNTPCompleted4 = ((System.EventHandler<SetNTPCompletedEventArgs>)(System.Delegate.Remove(SetNTPCompleted2, value)));
                    SetNTPCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setNtpHandler, SetNTPCompleted4, SetNTPCompleted2);
                }
                while ((SetNTPCompleted3 != SetNTPCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetDynamicDNSCompletedEventArgs> GetDynamicDNSCompleted {
            // Subscribe for GetDynamicDNSCompleted. Each pass restarts from the latest list, so a
            // handler added here cannot overwrite one that another thread added between the read
            // and the swap.
            add {
                System.EventHandler<GetDynamicDNSCompletedEventArgs> GetDynamicDNSCompleted2;
                System.EventHandler<GetDynamicDNSCompletedEventArgs> GetDynamicDNSCompleted3 = this.getDynamicDnsHandler;
                do {
                    GetDynamicDNSCompleted2 = GetDynamicDNSCompleted3;
                    System.EventHandler<GetDynamicDNSCompletedEventArgs> GetDynamicDNSCompleted4 = ((System.EventHandler<GetDynamicDNSCompletedEventArgs>)(System.Delegate.Combine(GetDynamicDNSCompleted2, value)));
                    GetDynamicDNSCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getDynamicDnsHandler, GetDynamicDNSCompleted4, GetDynamicDNSCompleted2);
                }
                while ((GetDynamicDNSCompleted3 != GetDynamicDNSCompleted2));
            }
            // Unsubscribe for GetDynamicDNSCompleted. Trace: the field holds only H1 and value is
            // H1. Remove returns null, and CompareExchange stores it and returns H1. That matches
            // the snapshot, so the loop ends with no subscribers left.
            remove {
                System.EventHandler<GetDynamicDNSCompletedEventArgs> GetDynamicDNSCompleted2;
                System.EventHandler<GetDynamicDNSCompletedEventArgs> GetDynamicDNSCompleted3 = this.getDynamicDnsHandler;
                do {
                    GetDynamicDNSCompleted2 = GetDynamicDNSCompleted3;
                    System.EventHandler<GetDynamicDNSCompletedEventArgs> GetDynamicDNSCompleted4 = ((System.EventHandler<GetDynamicDNSCompletedEventArgs>)(System.Delegate.Remove(GetDynamicDNSCompleted2, value)));
                    GetDynamicDNSCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getDynamicDnsHandler, GetDynamicDNSCompleted4, GetDynamicDNSCompleted2);
                }
                while ((GetDynamicDNSCompleted3 != GetDynamicDNSCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetDynamicDNSCompletedEventArgs> SetDynamicDNSCompleted {
            // Subscribe for SetDynamicDNSCompleted. Example with an empty field and value H1: the
            // snapshot is null, Combine returns H1, and the swap from null succeeds on the first
            // pass.
            add {
                System.EventHandler<SetDynamicDNSCompletedEventArgs> SetDynamicDNSCompleted2;
                System.EventHandler<SetDynamicDNSCompletedEventArgs> SetDynamicDNSCompleted3 = this.setDynamicDnsHandler;
                do {
                    SetDynamicDNSCompleted2 = SetDynamicDNSCompleted3;
                    System.EventHandler<SetDynamicDNSCompletedEventArgs> SetDynamicDNSCompleted4 = ((System.EventHandler<SetDynamicDNSCompletedEventArgs>)(System.Delegate.Combine(SetDynamicDNSCompleted2, value)));
                    SetDynamicDNSCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setDynamicDnsHandler, SetDynamicDNSCompleted4, SetDynamicDNSCompleted2);
                }
                while ((SetDynamicDNSCompleted3 != SetDynamicDNSCompleted2));
            }
            // Unsubscribe for SetDynamicDNSCompleted. Removing H2 from H1, H2, H2 removes only the
            // final H2, leaving H1, H2.
            remove {
                System.EventHandler<SetDynamicDNSCompletedEventArgs> SetDynamicDNSCompleted2;
                System.EventHandler<SetDynamicDNSCompletedEventArgs> SetDynamicDNSCompleted3 = this.setDynamicDnsHandler;
                do {
                    SetDynamicDNSCompleted2 = SetDynamicDNSCompleted3;
                    System.EventHandler<SetDynamicDNSCompletedEventArgs> SetDynamicDNSCompleted4 = ((System.EventHandler<SetDynamicDNSCompletedEventArgs>)(System.Delegate.Remove(SetDynamicDNSCompleted2, value)));
                    SetDynamicDNSCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setDynamicDnsHandler, SetDynamicDNSCompleted4, SetDynamicDNSCompleted2);
                }
                while ((SetDynamicDNSCompleted3 != SetDynamicDNSCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetNetworkInterfacesCompletedEventArgs> GetNetworkInterfacesCompleted {
            // Subscribe accessor for GetNetworkInterfacesCompleted. The loop can repeat, but it
            // never makes the calling thread wait on another.
            add {
                System.EventHandler<GetNetworkInterfacesCompletedEventArgs> GetNetworkInterfacesCompleted2;
                System.EventHandler<GetNetworkInterfacesCompletedEventArgs> GetNetworkInterfacesCompleted3 = this.getNetworkInterfacesHandler;
                do {
                    GetNetworkInterfacesCompleted2 = GetNetworkInterfacesCompleted3;
                    System.EventHandler<GetNetworkInterfacesCompletedEventArgs> GetNetworkInterfacesCompleted4 = ((System.EventHandler<GetNetworkInterfacesCompletedEventArgs>)(System.Delegate.Combine(GetNetworkInterfacesCompleted2, value)));
                    // CompareExchange compares by reference, so the swap fails if the field was
                    // replaced by any other instance, even one holding the same handlers.
                    GetNetworkInterfacesCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getNetworkInterfacesHandler, GetNetworkInterfacesCompleted4, GetNetworkInterfacesCompleted2);
                }
                while ((GetNetworkInterfacesCompleted3 != GetNetworkInterfacesCompleted2));
            }
            // Unsubscribe accessor for GetNetworkInterfacesCompleted. A reader that copied the
            // field before this swap still has the handler in its copy.
            remove {
                System.EventHandler<GetNetworkInterfacesCompletedEventArgs> GetNetworkInterfacesCompleted2;
                System.EventHandler<GetNetworkInterfacesCompletedEventArgs> GetNetworkInterfacesCompleted3 = this.getNetworkInterfacesHandler;
                do {
                    GetNetworkInterfacesCompleted2 = GetNetworkInterfacesCompleted3;
                    System.EventHandler<GetNetworkInterfacesCompletedEventArgs> GetNetworkInterfacesCompleted4 = ((System.EventHandler<GetNetworkInterfacesCompletedEventArgs>)(System.Delegate.Remove(GetNetworkInterfacesCompleted2, value)));
                    // Remove leaves GetNetworkInterfacesCompleted2 intact; only the new delegate
                    // is offered to the swap.
                    GetNetworkInterfacesCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getNetworkInterfacesHandler, GetNetworkInterfacesCompleted4, GetNetworkInterfacesCompleted2);
                }
                while ((GetNetworkInterfacesCompleted3 != GetNetworkInterfacesCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetNetworkInterfacesCompletedEventArgs> SetNetworkInterfacesCompleted {
            // Subscribe for SetNetworkInterfacesCompleted. A new handler is appended after the
            // existing ones, so the existing handlers keep running first.
            add {
                System.EventHandler<SetNetworkInterfacesCompletedEventArgs> SetNetworkInterfacesCompleted2;
                System.EventHandler<SetNetworkInterfacesCompletedEventArgs> SetNetworkInterfacesCompleted3 = this.setNetworkInterfacesHandler;
                do {
                    SetNetworkInterfacesCompleted2 = SetNetworkInterfacesCompleted3;
                    System.EventHandler<SetNetworkInterfacesCompletedEventArgs> SetNetworkInterfacesCompleted4 = ((System.EventHandler<SetNetworkInterfacesCompletedEventArgs>)(System.Delegate.Combine(SetNetworkInterfacesCompleted2, value)));
                    SetNetworkInterfacesCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setNetworkInterfacesHandler, SetNetworkInterfacesCompleted4, SetNetworkInterfacesCompleted2);
                }
                while ((SetNetworkInterfacesCompleted3 != SetNetworkInterfacesCompleted2));
            }
            // Unsubscribe for SetNetworkInterfacesCompleted. Trace: the snapshot is H1, H2 and
            // value is H1, so the candidate is H2. If a concurrent add made the field H1, H2, H3,
            // the retry produces H2, H3.
            remove {
                System.EventHandler<SetNetworkInterfacesCompletedEventArgs> SetNetworkInterfacesCompleted2;
                System.EventHandler<SetNetworkInterfacesCompletedEventArgs> SetNetworkInterfacesCompleted3 = this.setNetworkInterfacesHandler;
                do {
                    SetNetworkInterfacesCompleted2 = SetNetworkInterfacesCompleted3;
                    System.EventHandler<SetNetworkInterfacesCompletedEventArgs> SetNetworkInterfacesCompleted4 = ((System.EventHandler<SetNetworkInterfacesCompletedEventArgs>)(System.Delegate.Remove(SetNetworkInterfacesCompleted2, value)));
                    SetNetworkInterfacesCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setNetworkInterfacesHandler, SetNetworkInterfacesCompleted4, SetNetworkInterfacesCompleted2);
                }
                while ((SetNetworkInterfacesCompleted3 != SetNetworkInterfacesCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetNetworkProtocolsCompletedEventArgs> GetNetworkProtocolsCompleted {
            // Subscribe for GetNetworkProtocolsCompleted. Each successful pass writes
            // getNetworkProtocolsHandler with one atomic reference swap.
            add {
                System.EventHandler<GetNetworkProtocolsCompletedEventArgs> GetNetworkProtocolsCompleted2;
                System.EventHandler<GetNetworkProtocolsCompletedEventArgs> GetNetworkProtocolsCompleted3 = this.getNetworkProtocolsHandler;
                do {
                    GetNetworkProtocolsCompleted2 = GetNetworkProtocolsCompleted3;
                    System.EventHandler<GetNetworkProtocolsCompletedEventArgs> GetNetworkProtocolsCompleted4 = ((System.EventHandler<GetNetworkProtocolsCompletedEventArgs>)(System.Delegate.Combine(GetNetworkProtocolsCompleted2, value)));
                    GetNetworkProtocolsCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getNetworkProtocolsHandler, GetNetworkProtocolsCompleted4, GetNetworkProtocolsCompleted2);
                }
                while ((GetNetworkProtocolsCompleted3 != GetNetworkProtocolsCompleted2));
            }
            // Unsubscribe for GetNetworkProtocolsCompleted. The comparand is the same snapshot
            // Remove worked on, so the reduced list is stored only if it was built from the
            // current one.
            remove {
                System.EventHandler<GetNetworkProtocolsCompletedEventArgs> GetNetworkProtocolsCompleted2;
                System.EventHandler<GetNetworkProtocolsCompletedEventArgs> GetNetworkProtocolsCompleted3 = this.getNetworkProtocolsHandler;
                do {
                    GetNetworkProtocolsCompleted2 = GetNetworkProtocolsCompleted3;
                    System.EventHandler<GetNetworkProtocolsCompletedEventArgs> GetNetworkProtocolsCompleted4 = ((System.EventHandler<GetNetworkProtocolsCompletedEventArgs>)(System.Delegate.Remove(GetNetworkProtocolsCompleted2, value)));
                    GetNetworkProtocolsCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getNetworkProtocolsHandler, GetNetworkProtocolsCompleted4, GetNetworkProtocolsCompleted2);
                }
                while ((GetNetworkProtocolsCompleted3 != GetNetworkProtocolsCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetNetworkProtocolsCompletedEventArgs> SetNetworkProtocolsCompleted {
            // Subscribe for SetNetworkProtocolsCompleted. Two handlers added from different
            // threads may land in either order, depending on whose swap succeeds first.
            add {
                System.EventHandler<SetNetworkProtocolsCompletedEventArgs> SetNetworkProtocolsCompleted2;
                System.EventHandler<SetNetworkProtocolsCompletedEventArgs> SetNetworkProtocolsCompleted3 = this.setNetworkProtocolsHandler;
                do {
                    SetNetworkProtocolsCompleted2 = SetNetworkProtocolsCompleted3;
                    System.EventHandler<SetNetworkProtocolsCompletedEventArgs> SetNetworkProtocolsCompleted4 = ((System.EventHandler<SetNetworkProtocolsCompletedEventArgs>)(System.Delegate.Combine(SetNetworkProtocolsCompleted2, value)));
                    SetNetworkProtocolsCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setNetworkProtocolsHandler, SetNetworkProtocolsCompleted4, SetNetworkProtocolsCompleted2);
                }
                while ((SetNetworkProtocolsCompleted3 != SetNetworkProtocolsCompleted2));
            }
            // Unsubscribe for SetNetworkProtocolsCompleted. Calls beyond the number of adds find
            // no match and leave the list as it is.
            remove {
                System.EventHandler<SetNetworkProtocolsCompletedEventArgs> SetNetworkProtocolsCompleted2;
                System.EventHandler<SetNetworkProtocolsCompletedEventArgs> SetNetworkProtocolsCompleted3 = this.setNetworkProtocolsHandler;
                do {
                    SetNetworkProtocolsCompleted2 = SetNetworkProtocolsCompleted3;
                    System.EventHandler<SetNetworkProtocolsCompletedEventArgs> SetNetworkProtocolsCompleted4 = ((System.EventHandler<SetNetworkProtocolsCompletedEventArgs>)(System.Delegate.Remove(SetNetworkProtocolsCompleted2, value)));
                    SetNetworkProtocolsCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setNetworkProtocolsHandler, SetNetworkProtocolsCompleted4, SetNetworkProtocolsCompleted2);
                }
                while ((SetNetworkProtocolsCompleted3 != SetNetworkProtocolsCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs> GetNetworkDefaultGatewayCompleted {
            // Subscribe for GetNetworkDefaultGatewayCompleted. Trace: the field holds H1 and two
            // threads add H2 and H3. If H3's swap wins, the field becomes H1, H3, and H2's retry
            // yields H1, H3, H2.
            add {
                System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs> GetNetworkDefaultGatewayCompleted2;
                System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs> GetNetworkDefaultGatewayCompleted3 = this.getNetworkDefaultGatewayHandler;
                do {
                    GetNetworkDefaultGatewayCompleted2 = GetNetworkDefaultGatewayCompleted3;
                    System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs> GetNetworkDefaultGatewayCompleted4 = ((System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs>)(System.Delegate.Combine(GetNetworkDefaultGatewayCompleted2, value)));
                    GetNetworkDefaultGatewayCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getNetworkDefaultGatewayHandler, GetNetworkDefaultGatewayCompleted4, GetNetworkDefaultGatewayCompleted2);
                }
                while ((GetNetworkDefaultGatewayCompleted3 != GetNetworkDefaultGatewayCompleted2));
            }
            // Unsubscribe for GetNetworkDefaultGatewayCompleted. When the loop ends, value's last
            // occurrence is gone from whatever list the field held at the successful swap.
            remove {
                System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs> GetNetworkDefaultGatewayCompleted2;
                System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs> GetNetworkDefaultGatewayCompleted3 = this.getNetworkDefaultGatewayHandler;
                do {
                    GetNetworkDefaultGatewayCompleted2 = GetNetworkDefaultGatewayCompleted3;
                    System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs> GetNetworkDefaultGatewayCompleted4 = ((System.EventHandler<GetNetworkDefaultGatewayCompletedEventArgs>)(System.Delegate.Remove(GetNetworkDefaultGatewayCompleted2, value)));
                    GetNetworkDefaultGatewayCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.getNetworkDefaultGatewayHandler, GetNetworkDefaultGatewayCompleted4, GetNetworkDefaultGatewayCompleted2);
                }
                while ((GetNetworkDefaultGatewayCompleted3 != GetNetworkDefaultGatewayCompleted2));
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<SetNetworkDefaultGatewayCompletedEventArgs> SetNetworkDefaultGatewayCompleted {
            // Subscribe for SetNetworkDefaultGatewayCompleted, using the same
            // retry-until-unchanged loop as every add accessor in this class.
            add {
                System.EventHandler<SetNetworkDefaultGatewayCompletedEventArgs> SetNetworkDefaultGatewayCompleted2;
                System.EventHandler<SetNetworkDefaultGatewayCompletedEventArgs> SetNetworkDefaultGatewayCompleted3 = this.setNetworkDefaultGatewayHandler;
                do {
                    SetNetworkDefaultGatewayCompleted2 = SetNetworkDefaultGatewayCompleted3;
                    System.EventHandler<SetNetworkDefaultGatewayCompletedEventArgs> SetNetworkDefaultGatewayCompleted4 = ((System.EventHandler<SetNetworkDefaultGatewayCompletedEventArgs>)(System.Delegate.Combine(SetNetworkDefaultGatewayCompleted2, value)));
                    // The swap has succeeded when the returned value matches
                    // SetNetworkDefaultGatewayCompleted2, which the while condition checks.
                    SetNetworkDefaultGatewayCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setNetworkDefaultGatewayHandler, SetNetworkDefaultGatewayCompleted4, SetNetworkDefaultGatewayCompleted2);
                }
                while ((SetNetworkDefaultGatewayCompleted3 != SetNetworkDefaultGatewayCompleted2));
            }
            // Unsubscribe for SetNetworkDefaultGatewayCompleted. Removing every handler one by one
            // leaves null in setNetworkDefaultGatewayHandler, the same state as before any
            // subscription.
            remove {
                System.EventHandler<SetNetworkDefaultGatewayCompletedEventArgs> SetNetworkDefaultGatewayCompleted2;
                System.EventHandler<SetNetworkDefaultGatewayCompletedEventArgs> SetNetworkDefaultGatewayCompleted3 = this.setNetworkDefaultGatewayHandler;
                do {
                    SetNetworkDefaultGatewayCompleted2 = SetNetworkDefaultGatewayCompleted3;
                    System.EventHandler<SetNetworkDefaultGatewayCompletedEventArgs> SetNetworkDefaultGatewayCompleted4 = ((System.EventHandler<SetNetworkDefaultGatewayCompletedEventArgs>)(System.Delegate.Remove(SetNetworkDefaultGatewayCompleted2, value)));
                    // On failure the returned list becomes the next snapshot, so the loop never
                    // rereads the field directly.
                    SetNetworkDefaultGatewayCompleted3 = System.Threading.Interlocked.CompareExchange(ref this.setNetworkDefaultGatewayHandler, SetNetworkDefaultGatewayCompleted4, SetNetworkDefaultGatewayCompleted2);
                }
                while ((SetNetworkDefaultGatewayCompleted3 != SetNetworkDefaultGatewayCompleted2));
            }
        }
    }
}
