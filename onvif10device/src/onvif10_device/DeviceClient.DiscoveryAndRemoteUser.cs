/*
 * Wraps the device service contract so each remote operation can be called three ways:
 * synchronously, through a Begin/End pair of the IAsyncResult pattern, or through an event-based
 * Async method. Every path ends at base.Channel, the proxy that ClientBase<Device> builds for the
 * contract. The event-based path chains the pieces. The Async method caches three delegates in
 * fields and hands them, with the request, to ClientBase.InvokeAsync. InvokeAsync calls the
 * OnBegin helper, then the OnEnd helper when the reply arrives, and finally posts the OnCompleted
 * helper, which raises the operation's completion notification.
 */
namespace onvif10_device {
    
    
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        public void AddScopesAsync(AddScopesRequest request, object userState) {
            // The begin, end and completion delegates live in instance fields and are built only
            // while still null. The first call for an operation creates them, and later calls on
            // the same client reuse them instead of allocating new wrappers each time.
            if ((this.onBeginAddScopesDelegate == null)) {
                this.onBeginAddScopesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginAddScopes);
            }
            if ((this.onEndAddScopesDelegate == null)) {
                this.onEndAddScopesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndAddScopes);
            }
            // SendOrPostCallback is the shape InvokeAsync needs for the completion step.
            // InvokeAsync posts that step through an AsyncOperation tied to the synchronization
            // context current when the call starts, so in a UI application the completion handler
            // runs on the UI thread.
            if ((this.onAddScopesCompletedDelegate == null)) {
                this.onAddScopesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddScopesCompleted);
            }
            // The request travels as element 0 of an object array because BeginOperationDelegate
            // takes untyped inputs. userState passes through unchanged and comes back in the
            // completion args, which lets a caller tell apart several outstanding calls of the
            // same operation.
            base.InvokeAsync(this.onBeginAddScopesDelegate, new object[] {
                        request}, this.onEndAddScopesDelegate, this.onAddScopesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking call: it returns only when the device replies or the channel gives up. A SOAP
        /// fault or transport failure reaches the caller as an exception rather than as a response
        /// value.
        /// </summary>
        public RemoveScopesResponse RemoveScopes(RemoveScopesRequest request) {
            return base.Channel.RemoveScopes(request);
        }
        
        /// <summary>
        /// EditorBrowsable Advanced hides this method from IntelliSense under default settings, but
        /// it stays public because it implements the Device contract. The IAsyncResult it returns
        /// is later passed to EndRemoveScopes, and callback runs once the reply is available.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveScopes(RemoveScopesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveScopes(request, callback, asyncState);
        }
        
        /// <summary>
        /// Calling End before the operation finishes blocks until it does. Any fault from the
        /// service is thrown here, not in Begin, so error handling for this pair belongs around
        /// this call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RemoveScopesResponse EndRemoveScopes(System.IAsyncResult result) {
            return base.Channel.EndRemoveScopes(result);
        }
        
        /// <summary>
        /// Unpacks the single-element array built by RemoveScopesAsync. The cast relies on that
        /// array holding the request at index 0, so adding a parameter means changing both the
        /// packing and this index.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveScopes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoveScopesRequest inValue1 = ((RemoveScopesRequest)(inValues[0]));
            return this.BeginRemoveScopes(inValue1, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the typed response in a one-element array because EndOperationDelegate returns
        /// object[]. InvokeAsync carries that array into the completion args as Results. If
        /// EndRemoveScopes throws, no array is built and the exception is reported as Error
        /// instead.
        /// </summary>
        private object[] OnEndRemoveScopes(System.IAsyncResult result) {
            RemoveScopesResponse retVal = this.EndRemoveScopes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through the posted AsyncOperation, with state being the
        /// InvokeAsyncCompletedEventArgs that InvokeAsync assembled. With no subscriber to
        /// RemoveScopesCompleted, the result and any error are dropped, since nothing else looks at
        /// them.
        /// </summary>
        private void OnRemoveScopesCompleted(object state) {
            if ((this.RemoveScopesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveScopesCompleted(this, new RemoveScopesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Convenience overload that passes a null userState, so the completion args report
        /// UserState as null.
        /// </summary>
        public void RemoveScopesAsync(RemoveScopesRequest request) {
            this.RemoveScopesAsync(request, null);
        }

        /// <summary>
        /// Each call starts a separate operation. Because the delegate fields are shared,
        /// overlapping calls differ only in the request and userState they carry.
        /// </summary>
        public void RemoveScopesAsync(RemoveScopesRequest request, object userState) {
            if ((this.onBeginRemoveScopesDelegate == null)) {
                this.onBeginRemoveScopesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginRemoveScopes);
            }
            if ((this.onEndRemoveScopesDelegate == null)) {
                this.onEndRemoveScopesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndRemoveScopes);
            }
            if ((this.onRemoveScopesCompletedDelegate == null)) {
                this.onRemoveScopesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveScopesCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveScopesDelegate, new object[] {
                        request}, this.onEndRemoveScopesDelegate, this.onRemoveScopesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous query that forwards the request object to the channel unchanged and returns
        /// the typed response as received.
        /// </summary>
        public GetDiscoveryModeResponse GetDiscoveryMode(GetDiscoveryModeRequest request) {
            return base.Channel.GetDiscoveryMode(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDiscoveryMode(GetDiscoveryModeRequest request, System.AsyncCallback callback, object asyncState) {
            // The asyncState given here comes back as the AsyncState of the returned IAsyncResult.
            // That is how a callback written against this pair recovers its own context.
            return base.Channel.BeginGetDiscoveryMode(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetDiscoveryModeResponse EndGetDiscoveryMode(System.IAsyncResult result) {
            // Takes the IAsyncResult from BeginGetDiscoveryMode and yields the typed response.
            // Ending each started call once reads the reply and finishes the operation.
            return base.Channel.EndGetDiscoveryMode(result);
        }
        
        private System.IAsyncResult OnBeginGetDiscoveryMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The callback and asyncState here come from InvokeAsync, not from the user. This is
            // how InvokeAsync regains control when the reply arrives and can then run
            // OnEndGetDiscoveryMode.
            GetDiscoveryModeRequest inValue1 = ((GetDiscoveryModeRequest)(inValues[0]));
            return this.BeginGetDiscoveryMode(inValue1, callback, asyncState);
        }
        
        private object[] OnEndGetDiscoveryMode(System.IAsyncResult result) {
            // EndGetDiscoveryMode runs on the thread that completed the call, before anything is
            // posted to the caller's context. The array built here becomes Results on the
            // completed args.
            GetDiscoveryModeResponse retVal = this.EndGetDiscoveryMode(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDiscoveryModeCompleted(object state) {
            // The cast holds because InvokeAsync posts its own InvokeAsyncCompletedEventArgs as
            // the state for this callback. The typed args copy Results, Error, Cancelled and
            // UserState, so a handler reads the response or the failure through them.
            if ((this.GetDiscoveryModeCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDiscoveryModeCompleted(this, new GetDiscoveryModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetDiscoveryModeAsync(GetDiscoveryModeRequest request) {
            // If several GetDiscoveryMode requests are started through this overload at once, each
            // completion reports a null UserState, so they can be told apart only by their
            // results.
            this.GetDiscoveryModeAsync(request, null);
        }

        public void GetDiscoveryModeAsync(GetDiscoveryModeRequest request, object userState) {
            if ((this.onBeginGetDiscoveryModeDelegate == null)) {
                this.onBeginGetDiscoveryModeDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDiscoveryMode);
            }
            if ((this.onEndGetDiscoveryModeDelegate == null)) {
                this.onEndGetDiscoveryModeDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDiscoveryMode);
            }
            if ((this.onGetDiscoveryModeCompletedDelegate == null)) {
                this.onGetDiscoveryModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDiscoveryModeCompleted);
            }
            // Returns at once. The outcome, success or failure, arrives only through
            // GetDiscoveryModeCompleted, never as a return value or a thrown exception from this
            // method.
            base.InvokeAsync(this.onBeginGetDiscoveryModeDelegate, new object[] {
                        request}, this.onEndGetDiscoveryModeDelegate, this.onGetDiscoveryModeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the new mode and waits for the device's response. Nothing about the mode is stored
        /// on this client; the change exists only on the device.
        /// </summary>
        public SetDiscoveryModeResponse SetDiscoveryMode(SetDiscoveryModeRequest request) {
            return base.Channel.SetDiscoveryMode(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDiscoveryMode(SetDiscoveryModeRequest request, System.AsyncCallback callback, object asyncState) {
            // Returns without waiting for the reply. callback may run on a different thread from
            // the caller's, so code in it cannot assume it is on a UI thread.
            return base.Channel.BeginSetDiscoveryMode(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetDiscoveryModeResponse EndSetDiscoveryMode(System.IAsyncResult result) {
            // A failure of the set operation on the device surfaces here as an exception, which is
            // how a caller of this pair learns the mode was not applied.
            return base.Channel.EndSetDiscoveryMode(result);
        }
        
        private System.IAsyncResult OnBeginSetDiscoveryMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Bridges InvokeAsync's untyped begin step to the typed BeginSetDiscoveryMode by
            // casting the first input back to the request type.
            SetDiscoveryModeRequest inValue1 = ((SetDiscoveryModeRequest)(inValues[0]));
            return this.BeginSetDiscoveryMode(inValue1, callback, asyncState);
        }
        
        private object[] OnEndSetDiscoveryMode(System.IAsyncResult result) {
            // The response is wrapped as for every other operation, so completion args for a set
            // operation still carry a one-element Results array.
            SetDiscoveryModeResponse retVal = this.EndSetDiscoveryMode(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetDiscoveryModeCompleted(object state) {
            // The event can be read and invoked directly because it is declared in this class; the
            // null check skips building args when nobody listens.
            if ((this.SetDiscoveryModeCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetDiscoveryModeCompleted(this, new SetDiscoveryModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SetDiscoveryModeAsync(SetDiscoveryModeRequest request) {
            // Forwards with a null userState to the two-argument overload, which does all the
            // work.
            this.SetDiscoveryModeAsync(request, null);
        }

        public void SetDiscoveryModeAsync(SetDiscoveryModeRequest request, object userState) {
            // Only the first SetDiscoveryModeAsync call on an instance allocates these delegates;
            // they stay bound to this client for its lifetime.
            if ((this.onBeginSetDiscoveryModeDelegate == null)) {
                this.onBeginSetDiscoveryModeDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetDiscoveryMode);
            }
            if ((this.onEndSetDiscoveryModeDelegate == null)) {
                this.onEndSetDiscoveryModeDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetDiscoveryMode);
            }
            if ((this.onSetDiscoveryModeCompletedDelegate == null)) {
                this.onSetDiscoveryModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDiscoveryModeCompleted);
            }
            base.InvokeAsync(this.onBeginSetDiscoveryModeDelegate, new object[] {
                        request}, this.onEndSetDiscoveryModeDelegate, this.onSetDiscoveryModeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Reads the remote discovery mode from the device in a blocking call through the shared
        /// channel.
        /// </summary>
        public GetRemoteDiscoveryModeResponse GetRemoteDiscoveryMode(GetRemoteDiscoveryModeRequest request) {
            return base.Channel.GetRemoteDiscoveryMode(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRemoteDiscoveryMode(GetRemoteDiscoveryModeRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the remote discovery mode query through the channel's asynchronous pair; the
            // client itself keeps no record of the pending call.
            return base.Channel.BeginGetRemoteDiscoveryMode(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetRemoteDiscoveryModeResponse EndGetRemoteDiscoveryMode(System.IAsyncResult result) {
            // Completes the query started by BeginGetRemoteDiscoveryMode and returns the device's
            // typed response.
            return base.Channel.EndGetRemoteDiscoveryMode(result);
        }
        
        private System.IAsyncResult OnBeginGetRemoteDiscoveryMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // inValues is the array built in GetRemoteDiscoveryModeAsync. A wrong type at index 0
            // would raise InvalidCastException inside InvokeAsync's begin step.
            GetRemoteDiscoveryModeRequest inValue1 = ((GetRemoteDiscoveryModeRequest)(inValues[0]));
            return this.BeginGetRemoteDiscoveryMode(inValue1, callback, asyncState);
        }
        
        private object[] OnEndGetRemoteDiscoveryMode(System.IAsyncResult result) {
            // Any exception from EndGetRemoteDiscoveryMode propagates out of this helper, and
            // InvokeAsync turns it into the Error of the completion args.
            GetRemoteDiscoveryModeResponse retVal = this.EndGetRemoteDiscoveryMode(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRemoteDiscoveryModeCompleted(object state) {
            if ((this.GetRemoteDiscoveryModeCompleted != null)) {
                // Cancelled and Error come straight from InvokeAsync. A handler checks Error
                // before using the result carried in Results.
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetRemoteDiscoveryModeCompleted(this, new GetRemoteDiscoveryModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetRemoteDiscoveryModeAsync(GetRemoteDiscoveryModeRequest request) {
            // Passes null as userState; use the two-argument form when the handler must match a
            // completion to its request.
            this.GetRemoteDiscoveryModeAsync(request, null);
        }

        public void GetRemoteDiscoveryModeAsync(GetRemoteDiscoveryModeRequest request, object userState) {
            if ((this.onBeginGetRemoteDiscoveryModeDelegate == null)) {
                this.onBeginGetRemoteDiscoveryModeDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetRemoteDiscoveryMode);
            }
            if ((this.onEndGetRemoteDiscoveryModeDelegate == null)) {
                this.onEndGetRemoteDiscoveryModeDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetRemoteDiscoveryMode);
            }
            if ((this.onGetRemoteDiscoveryModeCompletedDelegate == null)) {
                this.onGetRemoteDiscoveryModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRemoteDiscoveryModeCompleted);
            }
            // Hands the cached delegates and the packed request to InvokeAsync, which sequences
            // begin, end and the posted completion for this one call.
            base.InvokeAsync(this.onBeginGetRemoteDiscoveryModeDelegate, new object[] {
                        request}, this.onEndGetRemoteDiscoveryModeDelegate, this.onGetRemoteDiscoveryModeCompletedDelegate, userState);
        }
        
        public SetRemoteDiscoveryModeResponse SetRemoteDiscoveryMode(SetRemoteDiscoveryModeRequest request) {
            // Sends the new remote discovery mode and waits for the device's answer; faults reach
            // the caller as exceptions.
            return base.Channel.SetRemoteDiscoveryMode(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRemoteDiscoveryMode(SetRemoteDiscoveryModeRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts setting the remote discovery mode and returns an IAsyncResult for
            // EndSetRemoteDiscoveryMode.
            return base.Channel.BeginSetRemoteDiscoveryMode(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetRemoteDiscoveryModeResponse EndSetRemoteDiscoveryMode(System.IAsyncResult result) {
            // Blocks if the set call has not yet finished, then returns the response or throws the
            // service's fault.
            return base.Channel.EndSetRemoteDiscoveryMode(result);
        }
        
        private System.IAsyncResult OnBeginSetRemoteDiscoveryMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Restores the typed request from index 0 of InvokeAsync's input array before starting
            // the channel call.
            SetRemoteDiscoveryModeRequest inValue1 = ((SetRemoteDiscoveryModeRequest)(inValues[0]));
            return this.BeginSetRemoteDiscoveryMode(inValue1, callback, asyncState);
        }
        
        private object[] OnEndSetRemoteDiscoveryMode(System.IAsyncResult result) {
            // The response object is stored unchanged in the returned array; nothing is copied or
            // checked here.
            SetRemoteDiscoveryModeResponse retVal = this.EndSetRemoteDiscoveryMode(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetRemoteDiscoveryModeCompleted(object state) {
            if ((this.SetRemoteDiscoveryModeCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // Raises SetRemoteDiscoveryModeCompleted on the context captured when
                // SetRemoteDiscoveryModeAsync was called, passing this client as sender.
                this.SetRemoteDiscoveryModeCompleted(this, new SetRemoteDiscoveryModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SetRemoteDiscoveryModeAsync(SetRemoteDiscoveryModeRequest request) {
            // Shortcut to the userState overload with null.
            this.SetRemoteDiscoveryModeAsync(request, null);
        }

        public void SetRemoteDiscoveryModeAsync(SetRemoteDiscoveryModeRequest request, object userState) {
            if ((this.onBeginSetRemoteDiscoveryModeDelegate == null)) {
                this.onBeginSetRemoteDiscoveryModeDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetRemoteDiscoveryMode);
            }
            if ((this.onEndSetRemoteDiscoveryModeDelegate == null)) {
                this.onEndSetRemoteDiscoveryModeDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetRemoteDiscoveryMode);
            }
            if ((this.onSetRemoteDiscoveryModeCompletedDelegate == null)) {
                this.onSetRemoteDiscoveryModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRemoteDiscoveryModeCompleted);
            }
            // The three delegates passed here are the ones cached above, so the begin, end and
            // completion helpers for this operation run in that order for this call.
            base.InvokeAsync(this.onBeginSetRemoteDiscoveryModeDelegate, new object[] {
                        request}, this.onEndSetRemoteDiscoveryModeDelegate, this.onSetRemoteDiscoveryModeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Fetches the DP addresses from the device in one blocking round trip.
        /// </summary>
        public GetDPAddressesResponse GetDPAddresses(GetDPAddressesRequest request) {
            return base.Channel.GetDPAddresses(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDPAddresses(GetDPAddressesRequest request, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of the DP address query; callback and asyncState are handed to
            // the channel unchanged.
            return base.Channel.BeginGetDPAddresses(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetDPAddressesResponse EndGetDPAddresses(System.IAsyncResult result) {
            // Finishes the DP address query and returns the typed response, or throws if the call
            // failed.
            return base.Channel.EndGetDPAddresses(result);
        }
        
        private System.IAsyncResult OnBeginGetDPAddresses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Takes the request the event-based path packed at index 0 and starts the typed
            // asynchronous call.
            GetDPAddressesRequest inValue1 = ((GetDPAddressesRequest)(inValues[0]));
            return this.BeginGetDPAddresses(inValue1, callback, asyncState);
        }
        
        private object[] OnEndGetDPAddresses(System.IAsyncResult result) {
            // Packs the DP address response as the only element of Results for the completion
            // step.
            GetDPAddressesResponse retVal = this.EndGetDPAddresses(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDPAddressesCompleted(object state) {
            if ((this.GetDPAddressesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // Turns the generic completion args into GetDPAddressesCompletedEventArgs so
                // subscribers get the operation's own args type.
                this.GetDPAddressesCompleted(this, new GetDPAddressesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetDPAddressesAsync(GetDPAddressesRequest request) {
            // Null userState overload for the DP address query.
            this.GetDPAddressesAsync(request, null);
        }

        public void GetDPAddressesAsync(GetDPAddressesRequest request, object userState) {
            if ((this.onBeginGetDPAddressesDelegate == null)) {
                this.onBeginGetDPAddressesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDPAddresses);
            }
            if ((this.onEndGetDPAddressesDelegate == null)) {
                this.onEndGetDPAddressesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDPAddresses);
            }
            if ((this.onGetDPAddressesCompletedDelegate == null)) {
                this.onGetDPAddressesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDPAddressesCompleted);
            }
            // Starts the DP address query through InvokeAsync and returns before the device
            // answers.
            base.InvokeAsync(this.onBeginGetDPAddressesDelegate, new object[] {
                        request}, this.onEndGetDPAddressesDelegate, this.onGetDPAddressesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends new DP addresses to the device and blocks until it responds.
        /// </summary>
        public SetDPAddressesResponse SetDPAddresses(SetDPAddressesRequest request) {
            return base.Channel.SetDPAddresses(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDPAddresses(SetDPAddressesRequest request, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of the DP address update; the returned IAsyncResult is the handle
            // passed to EndSetDPAddresses.
            return base.Channel.BeginSetDPAddresses(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetDPAddressesResponse EndSetDPAddresses(System.IAsyncResult result) {
            // Ends the DP address update; an error from the device is thrown here.
            return base.Channel.EndSetDPAddresses(result);
        }
        
        private System.IAsyncResult OnBeginSetDPAddresses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetDPAddressesRequest inValue1 = ((SetDPAddressesRequest)(inValues[0]));
            // Forwards the unpacked request together with InvokeAsync's own callback, so
            // InvokeAsync is notified when the update finishes.
            return this.BeginSetDPAddresses(inValue1, callback, asyncState);
        }
        
        private object[] OnEndSetDPAddresses(System.IAsyncResult result) {
            SetDPAddressesResponse retVal = this.EndSetDPAddresses(result);
            // A one-element array is what InvokeAsync expects from every end step, whatever the
            // response holds.
            return new object[] {
                    retVal};
        }
        
        private void OnSetDPAddressesCompleted(object state) {
            if ((this.SetDPAddressesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // Only reached after InvokeAsync has posted the result; the handler sees the
                // update's outcome on the caller's context.
                this.SetDPAddressesCompleted(this, new SetDPAddressesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SetDPAddressesAsync(SetDPAddressesRequest request) {
            // Starts the DP address update with no userState.
            this.SetDPAddressesAsync(request, null);
        }

        public void SetDPAddressesAsync(SetDPAddressesRequest request, object userState) {
            if ((this.onBeginSetDPAddressesDelegate == null)) {
                this.onBeginSetDPAddressesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetDPAddresses);
            }
            if ((this.onEndSetDPAddressesDelegate == null)) {
                this.onEndSetDPAddressesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetDPAddresses);
            }
            if ((this.onSetDPAddressesCompletedDelegate == null)) {
                this.onSetDPAddressesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDPAddressesCompleted);
            }
            // Packs the update request and starts it; completion is reported through
            // SetDPAddressesCompleted.
            base.InvokeAsync(this.onBeginSetDPAddressesDelegate, new object[] {
                        request}, this.onEndSetDPAddressesDelegate, this.onSetDPAddressesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Requests the device's endpoint reference and waits for the reply.
        /// </summary>
        public GetEndpointReferenceResponse GetEndpointReference(GetEndpointReferenceRequest request) {
            return base.Channel.GetEndpointReference(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetEndpointReference(GetEndpointReferenceRequest request, System.AsyncCallback callback, object asyncState) {
            // Non-blocking start of the endpoint reference request through the channel.
            return base.Channel.BeginGetEndpointReference(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetEndpointReferenceResponse EndGetEndpointReference(System.IAsyncResult result) {
            // Returns the endpoint reference response for a call started with
            // BeginGetEndpointReference.
            return base.Channel.EndGetEndpointReference(result);
        }
        
        private System.IAsyncResult OnBeginGetEndpointReference(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetEndpointReferenceRequest inValue1 = ((GetEndpointReferenceRequest)(inValues[0]));
            // The cast matches the single request that GetEndpointReferenceAsync placed in the
            // array.
            return this.BeginGetEndpointReference(inValue1, callback, asyncState);
        }
        
        private object[] OnEndGetEndpointReference(System.IAsyncResult result) {
            GetEndpointReferenceResponse retVal = this.EndGetEndpointReference(result);
            // Any exception from EndGetEndpointReference skips the wrapping and reaches the
            // handler as Error.
            return new object[] {
                    retVal};
        }
        
        private void OnGetEndpointReferenceCompleted(object state) {
            if ((this.GetEndpointReferenceCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // Delivers the endpoint reference result to subscribers of
                // GetEndpointReferenceCompleted, if any.
                this.GetEndpointReferenceCompleted(this, new GetEndpointReferenceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetEndpointReferenceAsync(GetEndpointReferenceRequest request) {
            // Null userState shortcut for the endpoint reference request.
            this.GetEndpointReferenceAsync(request, null);
        }

        public void GetEndpointReferenceAsync(GetEndpointReferenceRequest request, object userState) {
            if ((this.onBeginGetEndpointReferenceDelegate == null)) {
                this.onBeginGetEndpointReferenceDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetEndpointReference);
            }
            if ((this.onEndGetEndpointReferenceDelegate == null)) {
                this.onEndGetEndpointReferenceDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetEndpointReference);
            }
            if ((this.onGetEndpointReferenceCompletedDelegate == null)) {
                this.onGetEndpointReferenceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetEndpointReferenceCompleted);
            }
            // Event-based start of the endpoint reference request; it never throws service faults
            // itself, because they arrive later as Error.
            base.InvokeAsync(this.onBeginGetEndpointReferenceDelegate, new object[] {
                        request}, this.onEndGetEndpointReferenceDelegate, this.onGetEndpointReferenceCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Reads the remote user settings from the device in a blocking call.
        /// </summary>
        public GetRemoteUserResponse GetRemoteUser(GetRemoteUserRequest request) {
            return base.Channel.GetRemoteUser(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRemoteUser(GetRemoteUserRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the remote user query through the channel's asynchronous pair.
            return base.Channel.BeginGetRemoteUser(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetRemoteUserResponse EndGetRemoteUser(System.IAsyncResult result) {
            // Completes the remote user query and returns its typed response.
            return base.Channel.EndGetRemoteUser(result);
        }
        
        private System.IAsyncResult OnBeginGetRemoteUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetRemoteUserRequest inValue1 = ((GetRemoteUserRequest)(inValues[0]));
            // Unpacks the request from index 0 and starts the typed asynchronous call with
            // InvokeAsync's callback.
            return this.BeginGetRemoteUser(inValue1, callback, asyncState);
        }
        
        private object[] OnEndGetRemoteUser(System.IAsyncResult result) {
            GetRemoteUserResponse retVal = this.EndGetRemoteUser(result);
            // Places the remote user response at index 0 of Results for
            // GetRemoteUserCompletedEventArgs.
            return new object[] {
                    retVal};
        }
        
        private void OnGetRemoteUserCompleted(object state) {
            // The completion step invokes the getRemoteUserHandler field rather than an event
            // named after the operation. Whatever delegate is stored there receives the args, and
            // when it is null the outcome is discarded.
            if ((this.getRemoteUserHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.getRemoteUserHandler(this, new GetRemoteUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetRemoteUserAsync(GetRemoteUserRequest request) {
            // Null userState shortcut for the remote user query.
            this.GetRemoteUserAsync(request, null);
        }

        public void GetRemoteUserAsync(GetRemoteUserRequest request, object userState) {
            if ((this.onBeginGetRemoteUserDelegate == null)) {
                this.onBeginGetRemoteUserDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetRemoteUser);
            }
            if ((this.onEndGetRemoteUserDelegate == null)) {
                this.onEndGetRemoteUserDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetRemoteUser);
            }
            if ((this.onGetRemoteUserCompletedDelegate == null)) {
                this.onGetRemoteUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRemoteUserCompleted);
            }
            // Starts the remote user query; its completion reaches only the delegate held in
            // getRemoteUserHandler.
            base.InvokeAsync(this.onBeginGetRemoteUserDelegate, new object[] {
                        request}, this.onEndGetRemoteUserDelegate, this.onGetRemoteUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends new remote user settings to the device and waits for the answer.
        /// </summary>
        public SetRemoteUserResponse SetRemoteUser(SetRemoteUserRequest request) {
            return base.Channel.SetRemoteUser(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRemoteUser(SetRemoteUserRequest request, System.AsyncCallback callback, object asyncState) {
            // Non-blocking start of the remote user update.
            return base.Channel.BeginSetRemoteUser(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetRemoteUserResponse EndSetRemoteUser(System.IAsyncResult result) {
            // Ends the remote user update, throwing the device's fault if it refused the change.
            return base.Channel.EndSetRemoteUser(result);
        }
        
        private System.IAsyncResult OnBeginSetRemoteUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetRemoteUserRequest inValue1 = ((SetRemoteUserRequest)(inValues[0]));
            // Casts the first input back to SetRemoteUserRequest and starts the typed asynchronous
            // call.
            return this.BeginSetRemoteUser(inValue1, callback, asyncState);
        }
        
        private object[] OnEndSetRemoteUser(System.IAsyncResult result) {
            SetRemoteUserResponse retVal = this.EndSetRemoteUser(result);
            // Wraps the update response in a one-element array for the completion args.
            return new object[] {
                    retVal};
        }
        
        private void OnSetRemoteUserCompleted(object state) {
            // As with the query, completion goes to the setRemoteUserHandler field, not to an
            // event, and is dropped when that field is null.
            if ((this.setRemoteUserHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.setRemoteUserHandler(this, new SetRemoteUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Starts the remote user update with a null userState through the two-argument overload.
        /// </summary>
        public void SetRemoteUserAsync(SetRemoteUserRequest request) {
            this.SetRemoteUserAsync(request, null);
        }
    }
}
