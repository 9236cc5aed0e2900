/*
 * Client-side proxy members for a group of device-service operations (zero configuration, IP
 * address filters, access policy, certificates), each offered in three calling styles that all end
 * at the ClientBase channel. A synchronous method forwards the request to Channel, a Begin/End
 * pair forwards to the channel's asynchronous pattern, and an event-based XxxAsync method hands
 * private OnBeginXxx, OnEndXxx and OnXxxCompleted callbacks to ClientBase.InvokeAsync. These
 * callbacks pass data as object arrays: the request goes in as element 0 of the input array, and
 * the response comes back as element 0 of the results array. Each operation's three callback
 * delegates are cached in instance fields, built on first use and reused afterwards.
 */
namespace onvif10_device {
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        
        /// <summary>
        /// Event-based entry point: the result reaches the caller through the
        /// SetNetworkDefaultGatewayCompleted event rather than a return value, and userState is
        /// handed back unchanged in the event args so a subscriber can tell overlapping calls
        /// apart.
        /// </summary>
        public void SetNetworkDefaultGatewayAsync(SetNetworkDefaultGatewayRequest request, object userState) {
            // Each of the three delegate fields is filled only while it is still null, so the
            // first call builds the delegate and every later call on this instance reuses it.
            if ((this.onBeginSetNetworkDefaultGatewayDelegate == null)) {
                this.onBeginSetNetworkDefaultGatewayDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetNetworkDefaultGateway);
            }
            if ((this.onEndSetNetworkDefaultGatewayDelegate == null)) {
                this.onEndSetNetworkDefaultGatewayDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetNetworkDefaultGateway);
            }
            if ((this.onSetNetworkDefaultGatewayCompletedDelegate == null)) {
                this.onSetNetworkDefaultGatewayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNetworkDefaultGatewayCompleted);
            }
            // InvokeAsync runs the begin delegate with the one-element array, calls the end
            // delegate when the operation finishes, and then posts the completed callback through
            // the context captured when the call started; element order in the array must match
            // what OnBeginSetNetworkDefaultGateway reads.
            base.InvokeAsync(this.onBeginSetNetworkDefaultGatewayDelegate, new object[] {
                        request}, this.onEndSetNetworkDefaultGatewayDelegate, this.onSetNetworkDefaultGatewayCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public GetZeroConfigurationResponse GetZeroConfiguration(GetZeroConfigurationRequest request) {
            // Blocking call: the current thread waits for the reply, and a transport or service
            // failure comes back as an exception from this call rather than through any event.
            return base.Channel.GetZeroConfiguration(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetZeroConfiguration(GetZeroConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the operation on the channel without blocking; callback runs when it
            // finishes, and asyncState is returned as the IAsyncResult's AsyncState so the caller
            // can match the completion to this request.
            return base.Channel.BeginGetZeroConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetZeroConfigurationResponse EndGetZeroConfiguration(System.IAsyncResult result) {
            // Must receive the IAsyncResult from the matching BeginGetZeroConfiguration; this is
            // where the response is read and where a failure raised during the operation surfaces
            // as an exception.
            return base.Channel.EndGetZeroConfiguration(result);
        }
        
        /// <summary>
        /// Begin delegate for InvokeAsync: inValues is the array built in
        /// GetZeroConfigurationAsync, so it always holds exactly the one request at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetZeroConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast throws InvalidCastException if element 0 is not a
            // GetZeroConfigurationRequest; a null element passes the cast and is forwarded as a
            // null request.
            GetZeroConfigurationRequest request = ((GetZeroConfigurationRequest)(inValues[0]));
            return this.BeginGetZeroConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate for InvokeAsync: finishes the call and wraps the typed response so
        /// ClientBase can hand it on as an untyped result array.
        /// </summary>
        private object[] OnEndGetZeroConfiguration(System.IAsyncResult result) {
            GetZeroConfigurationResponse retVal = this.EndGetZeroConfiguration(result);
            // This array becomes the Results passed to GetZeroConfigurationCompletedEventArgs; for
            // a response r it is [r], a single element at index 0.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion callback posted by InvokeAsync after OnEndGetZeroConfiguration has run or
        /// failed; state carries the outcome of that call.
        /// </summary>
        private void OnGetZeroConfigurationCompleted(object state) {
            // With no subscribers the outcome is dropped, including any error, so a caller that
            // wants to see failures must attach a handler before starting the call.
            if ((this.GetZeroConfigurationCompleted != null)) {
                // InvokeAsync always posts this callback with an InvokeAsyncCompletedEventArgs, so
                // the cast matches what ClientBase passes in.
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // Repackages the four parts into the typed args. Example:
                // GetZeroConfigurationAsync(req, "cam1") that succeeds with response r yields
                // Results [r], Error null, Cancelled false and UserState "cam1".
                this.GetZeroConfigurationCompleted(this, new GetZeroConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload with no user state; handlers then see UserState as null and cannot
        /// tell concurrent calls apart by it.
        /// </summary>
        public void GetZeroConfigurationAsync(GetZeroConfigurationRequest request) {
            this.GetZeroConfigurationAsync(request, null);
        }
        
        /// <summary>
        /// Same lazy delegate setup as the other XxxAsync methods, but bound to the
        /// zero-configuration callbacks, so this operation's completions raise only
        /// GetZeroConfigurationCompleted.
        /// </summary>
        public void GetZeroConfigurationAsync(GetZeroConfigurationRequest request, object userState) {
            if ((this.onBeginGetZeroConfigurationDelegate == null)) {
                this.onBeginGetZeroConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetZeroConfiguration);
            }
            if ((this.onEndGetZeroConfigurationDelegate == null)) {
                this.onEndGetZeroConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetZeroConfiguration);
            }
            if ((this.onGetZeroConfigurationCompletedDelegate == null)) {
                this.onGetZeroConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetZeroConfigurationCompleted);
            }
            // Wraps the request in a new one-element array on each call, so every invocation
            // carries its own input and shares only the cached delegates.
            base.InvokeAsync(this.onBeginGetZeroConfigurationDelegate, new object[] {
                        request}, this.onEndGetZeroConfigurationDelegate, this.onGetZeroConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public SetZeroConfigurationResponse SetZeroConfiguration(SetZeroConfigurationRequest request) {
            // Synchronous set; the returned SetZeroConfigurationResponse is the channel's reply
            // object, and exceptions from the channel pass through unchanged.
            return base.Channel.SetZeroConfiguration(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetZeroConfiguration(SetZeroConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            // Non-blocking start of the set call; pair it with EndSetZeroConfiguration on the
            // returned IAsyncResult to obtain the response.
            return base.Channel.BeginSetZeroConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetZeroConfigurationResponse EndSetZeroConfiguration(System.IAsyncResult result) {
            // Completes the set call; calling it before completion blocks until the reply arrives,
            // as the standard begin/end pattern requires.
            return base.Channel.EndSetZeroConfiguration(result);
        }
        
        /// <summary>
        /// Unpacks the request from index 0 of the array built in SetZeroConfigurationAsync and
        /// starts the channel call with the callback and state supplied by ClientBase.
        /// </summary>
        private System.IAsyncResult OnBeginSetZeroConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetZeroConfigurationRequest request = ((SetZeroConfigurationRequest)(inValues[0]));
            return this.BeginSetZeroConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Turns the typed SetZeroConfigurationResponse into the one-element result array that
        /// ClientBase forwards to the completion callback.
        /// </summary>
        private object[] OnEndSetZeroConfiguration(System.IAsyncResult result) {
            SetZeroConfigurationResponse retVal = this.EndSetZeroConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetZeroConfigurationCompleted with the result, error, cancellation flag and user
        /// state taken from the args ClientBase posts.
        /// </summary>
        private void OnSetZeroConfigurationCompleted(object state) {
            if ((this.SetZeroConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetZeroConfigurationCompleted(this, new SetZeroConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState, so the event-based call completes through the same path
        /// as the two-argument overload.
        /// </summary>
        public void SetZeroConfigurationAsync(SetZeroConfigurationRequest request) {
            this.SetZeroConfigurationAsync(request, null);
        }
        
        /// <summary>
        /// Caches the begin, end and completed delegates for the set-zero-configuration call, then
        /// starts it through InvokeAsync with the request as the only input value.
        /// </summary>
        public void SetZeroConfigurationAsync(SetZeroConfigurationRequest request, object userState) {
            if ((this.onBeginSetZeroConfigurationDelegate == null)) {
                this.onBeginSetZeroConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetZeroConfiguration);
            }
            if ((this.onEndSetZeroConfigurationDelegate == null)) {
                this.onEndSetZeroConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetZeroConfiguration);
            }
            if ((this.onSetZeroConfigurationCompletedDelegate == null)) {
                this.onSetZeroConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetZeroConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetZeroConfigurationDelegate, new object[] {
                        request}, this.onEndSetZeroConfigurationDelegate, this.onSetZeroConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public GetIPAddressFilterResponse GetIPAddressFilter(GetIPAddressFilterRequest request) {
            // Synchronous fetch of the device's IP address filter; the reply object is returned as
            // received from the channel.
            return base.Channel.GetIPAddressFilter(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetIPAddressFilter(GetIPAddressFilterRequest request, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of the filter query; the channel invokes callback when the reply
            // is ready or the call fails.
            return base.Channel.BeginGetIPAddressFilter(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetIPAddressFilterResponse EndGetIPAddressFilter(System.IAsyncResult result) {
            // Returns the filter response for a BeginGetIPAddressFilter call, or throws the
            // failure that ended it.
            return base.Channel.EndGetIPAddressFilter(result);
        }
        
        /// <summary>
        /// Begin delegate used by GetIPAddressFilterAsync: it reads the request from inValues[0]
        /// and starts the call via the public Begin method rather than the channel directly.
        /// </summary>
        private System.IAsyncResult OnBeginGetIPAddressFilter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetIPAddressFilterRequest request = ((GetIPAddressFilterRequest)(inValues[0]));
            return this.BeginGetIPAddressFilter(request, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate for the filter query; its one-element array is what the completed event
        /// later exposes as Results.
        /// </summary>
        private object[] OnEndGetIPAddressFilter(System.IAsyncResult result) {
            GetIPAddressFilterResponse retVal = this.EndGetIPAddressFilter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the filter query outcome to GetIPAddressFilterCompleted subscribers, if there
        /// are any.
        /// </summary>
        private void OnGetIPAddressFilterCompleted(object state) {
            if ((this.GetIPAddressFilterCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetIPAddressFilterCompleted(this, new GetIPAddressFilterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// One-argument overload; equivalent to passing null as the user state.
        /// </summary>
        public void GetIPAddressFilterAsync(GetIPAddressFilterRequest request) {
            this.GetIPAddressFilterAsync(request, null);
        }
        
        /// <summary>
        /// Builds the three filter-query delegates on first use and stores them, so repeated calls
        /// do not allocate new delegates.
        /// </summary>
        public void GetIPAddressFilterAsync(GetIPAddressFilterRequest request, object userState) {
            if ((this.onBeginGetIPAddressFilterDelegate == null)) {
                this.onBeginGetIPAddressFilterDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetIPAddressFilter);
            }
            if ((this.onEndGetIPAddressFilterDelegate == null)) {
                this.onEndGetIPAddressFilterDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetIPAddressFilter);
            }
            if ((this.onGetIPAddressFilterCompletedDelegate == null)) {
                this.onGetIPAddressFilterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIPAddressFilterCompleted);
            }
            // Starts the event-based call; when it finishes, OnGetIPAddressFilterCompleted runs
            // through the posted callback.
            base.InvokeAsync(this.onBeginGetIPAddressFilterDelegate, new object[] {
                        request}, this.onEndGetIPAddressFilterDelegate, this.onGetIPAddressFilterCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public SetIPAddressFilterResponse SetIPAddressFilter(SetIPAddressFilterRequest request) {
            // Synchronous replace of the device's IP address filter with the one carried in the
            // request.
            return base.Channel.SetIPAddressFilter(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetIPAddressFilter(SetIPAddressFilterRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the filter replacement without blocking; asyncState is returned on the
            // IAsyncResult for correlation.
            return base.Channel.BeginSetIPAddressFilter(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetIPAddressFilterResponse EndSetIPAddressFilter(System.IAsyncResult result) {
            // Finishes the filter replacement begun with BeginSetIPAddressFilter and returns the
            // channel's response.
            return base.Channel.EndSetIPAddressFilter(result);
        }
        
        /// <summary>
        /// Casts index 0 of the input array back to SetIPAddressFilterRequest, matching the array
        /// built in SetIPAddressFilterAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetIPAddressFilter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetIPAddressFilterRequest request = ((SetIPAddressFilterRequest)(inValues[0]));
            return this.BeginSetIPAddressFilter(request, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the set-filter response and returns it as the single element of the result
        /// array.
        /// </summary>
        private object[] OnEndSetIPAddressFilter(System.IAsyncResult result) {
            SetIPAddressFilterResponse retVal = this.EndSetIPAddressFilter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetIPAddressFilterCompleted with typed args built from the outcome that
        /// ClientBase posted.
        /// </summary>
        private void OnSetIPAddressFilterCompleted(object state) {
            if ((this.SetIPAddressFilterCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetIPAddressFilterCompleted(this, new SetIPAddressFilterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with null user state.
        /// </summary>
        public void SetIPAddressFilterAsync(SetIPAddressFilterRequest request) {
            this.SetIPAddressFilterAsync(request, null);
        }
        
        /// <summary>
        /// Lazily builds and caches this operation's delegates, then starts it through InvokeAsync;
        /// the outcome arrives through SetIPAddressFilterCompleted.
        /// </summary>
        public void SetIPAddressFilterAsync(SetIPAddressFilterRequest request, object userState) {
            if ((this.onBeginSetIPAddressFilterDelegate == null)) {
                this.onBeginSetIPAddressFilterDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetIPAddressFilter);
            }
            if ((this.onEndSetIPAddressFilterDelegate == null)) {
                this.onEndSetIPAddressFilterDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetIPAddressFilter);
            }
            if ((this.onSetIPAddressFilterCompletedDelegate == null)) {
                this.onSetIPAddressFilterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetIPAddressFilterCompleted);
            }
            base.InvokeAsync(this.onBeginSetIPAddressFilterDelegate, new object[] {
                        request}, this.onEndSetIPAddressFilterDelegate, this.onSetIPAddressFilterCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public AddIPAddressFilterResponse AddIPAddressFilter(AddIPAddressFilterRequest request) {
            // Synchronous call that sends an AddIPAddressFilterRequest and returns the channel's
            // reply.
            return base.Channel.AddIPAddressFilter(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddIPAddressFilter(AddIPAddressFilterRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the add-filter call asynchronously; finish it with EndAddIPAddressFilter.
            return base.Channel.BeginAddIPAddressFilter(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AddIPAddressFilterResponse EndAddIPAddressFilter(System.IAsyncResult result) {
            // Ends the add-filter call and returns its response, or throws the error it failed
            // with.
            return base.Channel.EndAddIPAddressFilter(result);
        }
        
        /// <summary>
        /// Begin delegate for the add-filter call; the request always sits at inValues[0].
        /// </summary>
        private System.IAsyncResult OnBeginAddIPAddressFilter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddIPAddressFilterRequest request = ((AddIPAddressFilterRequest)(inValues[0]));
            return this.BeginAddIPAddressFilter(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the add-filter response as a one-element result array for ClientBase.
        /// </summary>
        private object[] OnEndAddIPAddressFilter(System.IAsyncResult result) {
            AddIPAddressFilterResponse retVal = this.EndAddIPAddressFilter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards the add-filter outcome to AddIPAddressFilterCompleted; with no handler attached
        /// the outcome is discarded.
        /// </summary>
        private void OnAddIPAddressFilterCompleted(object state) {
            if ((this.AddIPAddressFilterCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.AddIPAddressFilterCompleted(this, new AddIPAddressFilterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without user state; it defers to the two-argument version below.
        /// </summary>
        public void AddIPAddressFilterAsync(AddIPAddressFilterRequest request) {
            this.AddIPAddressFilterAsync(request, null);
        }
        
        /// <summary>
        /// Prepares the cached add-filter delegates and starts the call; several calls may be
        /// outstanding at once, each told apart only by its userState.
        /// </summary>
        public void AddIPAddressFilterAsync(AddIPAddressFilterRequest request, object userState) {
            if ((this.onBeginAddIPAddressFilterDelegate == null)) {
                this.onBeginAddIPAddressFilterDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginAddIPAddressFilter);
            }
            if ((this.onEndAddIPAddressFilterDelegate == null)) {
                this.onEndAddIPAddressFilterDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndAddIPAddressFilter);
            }
            if ((this.onAddIPAddressFilterCompletedDelegate == null)) {
                this.onAddIPAddressFilterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddIPAddressFilterCompleted);
            }
            // The request array is created here and read back by OnBeginAddIPAddressFilter at
            // index 0.
            base.InvokeAsync(this.onBeginAddIPAddressFilterDelegate, new object[] {
                        request}, this.onEndAddIPAddressFilterDelegate, this.onAddIPAddressFilterCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public RemoveIPAddressFilterResponse RemoveIPAddressFilter(RemoveIPAddressFilterRequest request) {
            // Synchronous call that sends a RemoveIPAddressFilterRequest; any service failure is
            // thrown here.
            return base.Channel.RemoveIPAddressFilter(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveIPAddressFilter(RemoveIPAddressFilterRequest request, System.AsyncCallback callback, object asyncState) {
            // Non-blocking start of the remove-filter call; asyncState rides along on the returned
            // IAsyncResult.
            return base.Channel.BeginRemoveIPAddressFilter(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RemoveIPAddressFilterResponse EndRemoveIPAddressFilter(System.IAsyncResult result) {
            // Completes the remove-filter call started by BeginRemoveIPAddressFilter and yields
            // its response.
            return base.Channel.EndRemoveIPAddressFilter(result);
        }
        
        /// <summary>
        /// Unpacks the remove-filter request that RemoveIPAddressFilterAsync placed at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveIPAddressFilter(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoveIPAddressFilterRequest request = ((RemoveIPAddressFilterRequest)(inValues[0]));
            return this.BeginRemoveIPAddressFilter(request, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the remove-filter response into the result array later exposed by the completed
        /// event.
        /// </summary>
        private object[] OnEndRemoveIPAddressFilter(System.IAsyncResult result) {
            RemoveIPAddressFilterResponse retVal = this.EndRemoveIPAddressFilter(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises RemoveIPAddressFilterCompleted, carrying the cancellation flag and error so
        /// handlers can check them before reading results.
        /// </summary>
        private void OnRemoveIPAddressFilterCompleted(object state) {
            if ((this.RemoveIPAddressFilterCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.RemoveIPAddressFilterCompleted(this, new RemoveIPAddressFilterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Defers to the overload below with a null user state.
        /// </summary>
        public void RemoveIPAddressFilterAsync(RemoveIPAddressFilterRequest request) {
            this.RemoveIPAddressFilterAsync(request, null);
        }
        
        /// <summary>
        /// Delegates are built on the first remove-filter call and reused afterwards; the call
        /// itself starts through InvokeAsync.
        /// </summary>
        public void RemoveIPAddressFilterAsync(RemoveIPAddressFilterRequest request, object userState) {
            if ((this.onBeginRemoveIPAddressFilterDelegate == null)) {
                this.onBeginRemoveIPAddressFilterDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginRemoveIPAddressFilter);
            }
            if ((this.onEndRemoveIPAddressFilterDelegate == null)) {
                this.onEndRemoveIPAddressFilterDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndRemoveIPAddressFilter);
            }
            if ((this.onRemoveIPAddressFilterCompletedDelegate == null)) {
                this.onRemoveIPAddressFilterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveIPAddressFilterCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveIPAddressFilterDelegate, new object[] {
                        request}, this.onEndRemoveIPAddressFilterDelegate, this.onRemoveIPAddressFilterCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public GetAccessPolicyResponse GetAccessPolicy(GetAccessPolicyRequest request) {
            // Synchronous query for the device's access policy, returned as the channel's
            // GetAccessPolicyResponse.
            return base.Channel.GetAccessPolicy(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAccessPolicy(GetAccessPolicyRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the access-policy query asynchronously with the caller's callback and state.
            return base.Channel.BeginGetAccessPolicy(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetAccessPolicyResponse EndGetAccessPolicy(System.IAsyncResult result) {
            // Ends the access-policy query; the IAsyncResult must come from BeginGetAccessPolicy
            // on this client.
            return base.Channel.EndGetAccessPolicy(result);
        }
        
        /// <summary>
        /// Begin delegate for the access-policy query; reads the request from the first array
        /// element.
        /// </summary>
        private System.IAsyncResult OnBeginGetAccessPolicy(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAccessPolicyRequest request = ((GetAccessPolicyRequest)(inValues[0]));
            return this.BeginGetAccessPolicy(request, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate returning the access-policy response as the only element of the results
        /// array.
        /// </summary>
        private object[] OnEndGetAccessPolicy(System.IAsyncResult result) {
            GetAccessPolicyResponse retVal = this.EndGetAccessPolicy(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posts the access-policy outcome to GetAccessPolicyCompleted subscribers.
        /// </summary>
        private void OnGetAccessPolicyCompleted(object state) {
            if ((this.GetAccessPolicyCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAccessPolicyCompleted(this, new GetAccessPolicyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null user state variant.
        /// </summary>
        public void GetAccessPolicyAsync(GetAccessPolicyRequest request) {
            this.GetAccessPolicyAsync(request, null);
        }
        
        /// <summary>
        /// Caches the access-policy delegates on first use and starts the call through InvokeAsync.
        /// </summary>
        public void GetAccessPolicyAsync(GetAccessPolicyRequest request, object userState) {
            if ((this.onBeginGetAccessPolicyDelegate == null)) {
                this.onBeginGetAccessPolicyDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetAccessPolicy);
            }
            if ((this.onEndGetAccessPolicyDelegate == null)) {
                this.onEndGetAccessPolicyDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetAccessPolicy);
            }
            if ((this.onGetAccessPolicyCompletedDelegate == null)) {
                this.onGetAccessPolicyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAccessPolicyCompleted);
            }
            base.InvokeAsync(this.onBeginGetAccessPolicyDelegate, new object[] {
                        request}, this.onEndGetAccessPolicyDelegate, this.onGetAccessPolicyCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public SetAccessPolicyResponse SetAccessPolicy(SetAccessPolicyRequest request) {
            // Synchronous update of the access policy using the data in the request.
            return base.Channel.SetAccessPolicy(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAccessPolicy(SetAccessPolicyRequest request, System.AsyncCallback callback, object asyncState) {
            // Begins the access-policy update without blocking the caller.
            return base.Channel.BeginSetAccessPolicy(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetAccessPolicyResponse EndSetAccessPolicy(System.IAsyncResult result) {
            // Finishes the access-policy update and returns the reply, or throws its error.
            return base.Channel.EndSetAccessPolicy(result);
        }
        
        /// <summary>
        /// Reads the update request from inValues[0] and starts the call through
        /// BeginSetAccessPolicy.
        /// </summary>
        private System.IAsyncResult OnBeginSetAccessPolicy(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetAccessPolicyRequest request = ((SetAccessPolicyRequest)(inValues[0]));
            return this.BeginSetAccessPolicy(request, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the update response wrapped in a one-element array.
        /// </summary>
        private object[] OnEndSetAccessPolicy(System.IAsyncResult result) {
            SetAccessPolicyResponse retVal = this.EndSetAccessPolicy(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetAccessPolicyCompleted from the outcome posted by ClientBase.
        /// </summary>
        private void OnSetAccessPolicyCompleted(object state) {
            if ((this.SetAccessPolicyCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAccessPolicyCompleted(this, new SetAccessPolicyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null user state.
        /// </summary>
        public void SetAccessPolicyAsync(SetAccessPolicyRequest request) {
            this.SetAccessPolicyAsync(request, null);
        }
        
        /// <summary>
        /// Same lazy caching of three delegates as the other operations, followed by InvokeAsync
        /// with the single request.
        /// </summary>
        public void SetAccessPolicyAsync(SetAccessPolicyRequest request, object userState) {
            if ((this.onBeginSetAccessPolicyDelegate == null)) {
                this.onBeginSetAccessPolicyDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetAccessPolicy);
            }
            if ((this.onEndSetAccessPolicyDelegate == null)) {
                this.onEndSetAccessPolicyDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetAccessPolicy);
            }
            if ((this.onSetAccessPolicyCompletedDelegate == null)) {
                this.onSetAccessPolicyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAccessPolicyCompleted);
            }
            base.InvokeAsync(this.onBeginSetAccessPolicyDelegate, new object[] {
                        request}, this.onEndSetAccessPolicyDelegate, this.onSetAccessPolicyCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public CreateCertificateResponse CreateCertificate(CreateCertificateRequest request) {
            // Synchronous request for the device to create a certificate; the reply comes back as
            // a CreateCertificateResponse.
            return base.Channel.CreateCertificate(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateCertificate(CreateCertificateRequest request, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of certificate creation; the caller's callback runs when the call
            // finishes.
            return base.Channel.BeginCreateCertificate(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CreateCertificateResponse EndCreateCertificate(System.IAsyncResult result) {
            // Completes certificate creation and returns the response from the channel.
            return base.Channel.EndCreateCertificate(result);
        }
        
        /// <summary>
        /// Begin delegate: recovers the CreateCertificateRequest from index 0 of the input array.
        /// </summary>
        private System.IAsyncResult OnBeginCreateCertificate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CreateCertificateRequest request = ((CreateCertificateRequest)(inValues[0]));
            return this.BeginCreateCertificate(request, callback, asyncState);
        }
        
        /// <summary>
        /// End delegate: wraps the creation response as the single result element.
        /// </summary>
        private object[] OnEndCreateCertificate(System.IAsyncResult result) {
            CreateCertificateResponse retVal = this.EndCreateCertificate(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Forwards the creation outcome, including any error, to CreateCertificateCompleted
        /// handlers.
        /// </summary>
        private void OnCreateCertificateCompleted(object state) {
            if ((this.CreateCertificateCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateCertificateCompleted(this, new CreateCertificateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Defers to the two-argument overload with null user state.
        /// </summary>
        public void CreateCertificateAsync(CreateCertificateRequest request) {
            this.CreateCertificateAsync(request, null);
        }
        
        /// <summary>
        /// Builds and caches the certificate-creation delegates, then starts the call through
        /// InvokeAsync.
        /// </summary>
        public void CreateCertificateAsync(CreateCertificateRequest request, object userState) {
            if ((this.onBeginCreateCertificateDelegate == null)) {
                this.onBeginCreateCertificateDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginCreateCertificate);
            }
            if ((this.onEndCreateCertificateDelegate == null)) {
                this.onEndCreateCertificateDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndCreateCertificate);
            }
            if ((this.onCreateCertificateCompletedDelegate == null)) {
                this.onCreateCertificateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateCertificateCompleted);
            }
            base.InvokeAsync(this.onBeginCreateCertificateDelegate, new object[] {
                        request}, this.onEndCreateCertificateDelegate, this.onCreateCertificateCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public GetCertificatesResponse GetCertificates(GetCertificatesRequest request) {
            // Synchronous query for the device's certificates, returned as a
            // GetCertificatesResponse.
            return base.Channel.GetCertificates(request);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCertificates(GetCertificatesRequest request, System.AsyncCallback callback, object asyncState) {
            // Begins the certificate query asynchronously with the caller's callback and state.
            return base.Channel.BeginGetCertificates(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetCertificatesResponse EndGetCertificates(System.IAsyncResult result) {
            // Ends the certificate query begun by BeginGetCertificates and returns its response.
            return base.Channel.EndGetCertificates(result);
        }
        
        /// <summary>
        /// Begin delegate reading the GetCertificatesRequest from inValues[0].
        /// </summary>
        private System.IAsyncResult OnBeginGetCertificates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetCertificatesRequest request = ((GetCertificatesRequest)(inValues[0]));
            return this.BeginGetCertificates(request, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the certificate query response as a one-element result array.
        /// </summary>
        private object[] OnEndGetCertificates(System.IAsyncResult result) {
            GetCertificatesResponse retVal = this.EndGetCertificates(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCertificatesCompleted with typed args built from the posted outcome when a
        /// handler is attached.
        /// </summary>
        private void OnGetCertificatesCompleted(object state) {
            if ((this.GetCertificatesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCertificatesCompleted(this, new GetCertificatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Event-based certificate query with no user state; it forwards null to the two-argument
        /// overload.
        /// </summary>
        public void GetCertificatesAsync(GetCertificatesRequest request) {
            this.GetCertificatesAsync(request, null);
        }
    }
}
