/*
 * Exposes the network-configuration operations of the Device service contract (DNS, NTP, dynamic
 * DNS, network interfaces, protocols and default gateway) on a WCF ClientBase proxy. The blocking
 * methods and the Begin/End pairs forward straight to the channel. Each event-based XAsync method
 * builds and caches three delegates and hands them to ClientBase.InvokeAsync. InvokeAsync calls
 * OnBeginX first, calls OnEndX once the channel completes, and posts the packed result to
 * OnXCompleted on the synchronization context captured at call time. OnXCompleted rewraps the
 * result as typed completed-event args and invokes that operation's handler field, if one is set.
 */
namespace onvif10_device {
    using System;
    
    
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        
        /// <summary>
        /// The request and userState travel separately. The request is packed as the only element
        /// of the in-values array. userState comes back untouched in the completion args, so a
        /// caller can tell concurrent SetDNS calls apart.
        /// </summary>
        public void SetDNSAsync(SetDNSRequest request, object userState) {
            // Each delegate is created on first use and cached in a field. Later calls reuse the
            // same instances instead of allocating three new delegates every time.
            if ((this.onBeginSetDNSDelegate == null)) {
                this.onBeginSetDNSDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetDNS);
            }
            if ((this.onEndSetDNSDelegate == null)) {
                this.onEndSetDNSDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetDNS);
            }
            // The completion delegate is a SendOrPostCallback because ClientBase posts the
            // finished call back through a synchronization context rather than calling it directly
            // on the I/O thread.
            if ((this.onSetDNSCompletedDelegate == null)) {
                this.onSetDNSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDNSCompleted);
            }
            // InvokeAsync returns immediately. The begin delegate runs first, and the end delegate
            // runs when the channel signals completion. The completion callback is then posted
            // with an InvokeAsyncCompletedEventArgs whose Results is the array the end delegate
            // returned, or whose Error holds the exception that delegate threw.
            base.InvokeAsync(this.onBeginSetDNSDelegate, new object[] {
                        request}, this.onEndSetDNSDelegate, this.onSetDNSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the device replies. Any fault or communication exception
        /// raised by the channel propagates unchanged to the caller.
        /// </summary>
        public GetNTPResponse GetNTP(GetNTPRequest request) {
            return base.Channel.GetNTP(request);
        }
        
        /// <summary>
        /// This is the begin half of the asynchronous-programming-model pair. Pass the returned
        /// IAsyncResult to EndGetNTP on this same client to obtain the response. The callback and
        /// asyncState are handed to the channel exactly as given.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNTP(GetNTPRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNTP(request, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a call started by BeginGetNTP. Errors from the exchange surface here as
        /// exceptions, so Begin/End callers need their exception handling around this call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetNTPResponse EndGetNTP(System.IAsyncResult result) {
            return base.Channel.EndGetNTP(result);
        }
        
        /// <summary>
        /// This adapter has the BeginOperationDelegate shape that InvokeAsync requires. It relies
        /// on GetNTPAsync placing the request at index 0. If that array layout changed, this cast
        /// would throw InvalidCastException or pick up the wrong value.
        /// </summary>
        private System.IAsyncResult OnBeginGetNTP(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetNTPRequest request = ((GetNTPRequest)(inValues[0]));
            return this.BeginGetNTP(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the typed response in a one-element array because EndOperationDelegate must return
        /// object[]. That array becomes e.Results in OnGetNTPCompleted. If EndGetNTP throws here,
        /// InvokeAsync catches the exception and reports it through e.Error instead.
        /// </summary>
        private object[] OnEndGetNTP(System.IAsyncResult result) {
            GetNTPResponse retVal = this.EndGetNTP(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the synchronization context captured when GetNTPAsync was called, for example a
        /// UI thread, so the handler can touch that context's objects directly.
        /// </summary>
        private void OnGetNTPCompleted(object state) {
            // With no handler assigned, the completion is dropped: the response, any error and the
            // cancellation flag go nowhere.
            if ((this.getNtpHandler != null)) {
                // The state argument is the InvokeAsyncCompletedEventArgs that ClientBase builds
                // when it posts this callback, which is why the cast holds.
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are forwarded unchanged, and the sender
                // passed to the handler is this client instance.
                this.getNtpHandler(this, new GetNTPCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that passes a null userState, so the completed args for this call
        /// carry UserState null.
        /// </summary>
        public void GetNTPAsync(GetNTPRequest request) {
            this.GetNTPAsync(request, null);
        }
        
        /// <summary>
        /// Each call starts an independent exchange, and several GetNTP calls can be in flight at
        /// once. userState is the only per-call value handed back to the handler to match replies
        /// to requests.
        /// </summary>
        public void GetNTPAsync(GetNTPRequest request, object userState) {
            if ((this.onBeginGetNTPDelegate == null)) {
                this.onBeginGetNTPDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetNTP);
            }
            if ((this.onEndGetNTPDelegate == null)) {
                this.onEndGetNTPDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetNTP);
            }
            if ((this.onGetNTPCompletedDelegate == null)) {
                this.onGetNTPCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNTPCompleted);
            }
            // The request goes in slot 0 of the in-values array. This slot is what OnBeginGetNTP
            // reads, so the two must stay in step.
            base.InvokeAsync(this.onBeginGetNTPDelegate, new object[] {
                        request}, this.onEndGetNTPDelegate, this.onGetNTPCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the NTP settings and waits for the reply. The caller gets whatever response object
        /// the channel deserializes, or the channel's exception.
        /// </summary>
        public SetNTPResponse SetNTP(SetNTPRequest request) {
            return base.Channel.SetNTP(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNTP(SetNTPRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetNTP(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetNTPResponse EndSetNTP(System.IAsyncResult result) {
            return base.Channel.EndSetNTP(result);
        }
        
        /// <summary>
        /// Follows the same index-0 contract as the other OnBegin adapters. SetNTPAsync is the code
        /// here that fills inValues for this method.
        /// </summary>
        private System.IAsyncResult OnBeginSetNTP(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetNTPRequest request = ((SetNTPRequest)(inValues[0]));
            return this.BeginSetNTP(request, callback, asyncState);
        }
        
        /// <summary>
        /// EndSetNTP is called exactly once per begun operation, here, with the IAsyncResult that
        /// InvokeAsync received from OnBeginSetNTP.
        /// </summary>
        private object[] OnEndSetNTP(System.IAsyncResult result) {
            SetNTPResponse retVal = this.EndSetNTP(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Worked trace: SetNTPAsync(req, 7) makes InvokeAsync call OnBeginSetNTP with {req}.
        /// OnEndSetNTP then returns {response}, and this method receives args with Results
        /// {response}, Error null and UserState 7. setNtpHandler sees those values unchanged.
        /// </summary>
        private void OnSetNTPCompleted(object state) {
            if ((this.setNtpHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.setNtpHandler(this, new SetNTPCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetNTPAsync(SetNTPRequest request) {
            this.SetNTPAsync(request, null);
        }
        
        /// <summary>
        /// The three null checks make the first SetNTPAsync call pay for delegate creation. Every
        /// later call goes straight to InvokeAsync with the cached instances.
        /// </summary>
        public void SetNTPAsync(SetNTPRequest request, object userState) {
            if ((this.onBeginSetNTPDelegate == null)) {
                this.onBeginSetNTPDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetNTP);
            }
            if ((this.onEndSetNTPDelegate == null)) {
                this.onEndSetNTPDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetNTP);
            }
            if ((this.onSetNTPCompletedDelegate == null)) {
                this.onSetNTPCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNTPCompleted);
            }
            base.InvokeAsync(this.onBeginSetNTPDelegate, new object[] {
                        request}, this.onEndSetNTPDelegate, this.onSetNTPCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form of the dynamic-DNS query. It holds the calling thread for the full round
        /// trip to the device.
        /// </summary>
        public GetDynamicDNSResponse GetDynamicDNS(GetDynamicDNSRequest request) {
            return base.Channel.GetDynamicDNS(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDynamicDNS(GetDynamicDNSRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDynamicDNS(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetDynamicDNSResponse EndGetDynamicDNS(System.IAsyncResult result) {
            return base.Channel.EndGetDynamicDNS(result);
        }
        
        private System.IAsyncResult OnBeginGetDynamicDNS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetDynamicDNSRequest request = ((GetDynamicDNSRequest)(inValues[0]));
            return this.BeginGetDynamicDNS(request, callback, asyncState);
        }
        
        /// <summary>
        /// If EndGetDynamicDNS throws, no array is returned, and the completed args carry the
        /// exception in Error with Results null. A handler therefore needs to check Error before
        /// using the result.
        /// </summary>
        private object[] OnEndGetDynamicDNS(System.IAsyncResult result) {
            GetDynamicDNSResponse retVal = this.EndGetDynamicDNS(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The GetDynamicDNSCompletedEventArgs is built fresh for each completion from the shared
        /// ClientBase args, so handlers receive a typed object rather than the raw object[].
        /// </summary>
        private void OnGetDynamicDNSCompleted(object state) {
            if ((this.getDynamicDnsHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.getDynamicDnsHandler(this, new GetDynamicDNSCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDynamicDNSAsync(GetDynamicDNSRequest request) {
            this.GetDynamicDNSAsync(request, null);
        }
        
        /// <summary>
        /// Lazy delegate setup matches the other XAsync methods. The completion delegate targets
        /// OnGetDynamicDNSCompleted, which in turn invokes getDynamicDnsHandler.
        /// </summary>
        public void GetDynamicDNSAsync(GetDynamicDNSRequest request, object userState) {
            if ((this.onBeginGetDynamicDNSDelegate == null)) {
                this.onBeginGetDynamicDNSDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDynamicDNS);
            }
            if ((this.onEndGetDynamicDNSDelegate == null)) {
                this.onEndGetDynamicDNSDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDynamicDNS);
            }
            if ((this.onGetDynamicDNSCompletedDelegate == null)) {
                this.onGetDynamicDNSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDynamicDNSCompleted);
            }
            base.InvokeAsync(this.onBeginGetDynamicDNSDelegate, new object[] {
                        request}, this.onEndGetDynamicDNSDelegate, this.onGetDynamicDNSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the dynamic-DNS settings synchronously, and any channel exception reaches the
        /// caller directly.
        /// </summary>
        public SetDynamicDNSResponse SetDynamicDNS(SetDynamicDNSRequest request) {
            return base.Channel.SetDynamicDNS(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDynamicDNS(SetDynamicDNSRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDynamicDNS(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetDynamicDNSResponse EndSetDynamicDNS(System.IAsyncResult result) {
            return base.Channel.EndSetDynamicDNS(result);
        }
        
        /// <summary>
        /// Unpacks the single request placed in the array by SetDynamicDNSAsync. A null request
        /// passes through as null, and it is left to the channel to handle it.
        /// </summary>
        private System.IAsyncResult OnBeginSetDynamicDNS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetDynamicDNSRequest request = ((SetDynamicDNSRequest)(inValues[0]));
            return this.BeginSetDynamicDNS(request, callback, asyncState);
        }
        
        private object[] OnEndSetDynamicDNS(System.IAsyncResult result) {
            SetDynamicDNSResponse retVal = this.EndSetDynamicDNS(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Only setDynamicDnsHandler is consulted here. Handlers for other operations never see
        /// this completion, even though all of them share the same ClientBase machinery.
        /// </summary>
        private void OnSetDynamicDNSCompleted(object state) {
            if ((this.setDynamicDnsHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.setDynamicDnsHandler(this, new SetDynamicDNSCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetDynamicDNSAsync(SetDynamicDNSRequest request) {
            this.SetDynamicDNSAsync(request, null);
        }
        
        /// <summary>
        /// userState is passed through InvokeAsync untouched and reappears as UserState in
        /// SetDynamicDNSCompletedEventArgs.
        /// </summary>
        public void SetDynamicDNSAsync(SetDynamicDNSRequest request, object userState) {
            if ((this.onBeginSetDynamicDNSDelegate == null)) {
                this.onBeginSetDynamicDNSDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetDynamicDNS);
            }
            if ((this.onEndSetDynamicDNSDelegate == null)) {
                this.onEndSetDynamicDNSDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetDynamicDNS);
            }
            if ((this.onSetDynamicDNSCompletedDelegate == null)) {
                this.onSetDynamicDNSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDynamicDNSCompleted);
            }
            base.InvokeAsync(this.onBeginSetDynamicDNSDelegate, new object[] {
                        request}, this.onEndSetDynamicDNSDelegate, this.onSetDynamicDNSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Queries the device's network interfaces and blocks until the response arrives.
        /// </summary>
        public GetNetworkInterfacesResponse GetNetworkInterfaces(GetNetworkInterfacesRequest request) {
            return base.Channel.GetNetworkInterfaces(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNetworkInterfaces(GetNetworkInterfacesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNetworkInterfaces(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetNetworkInterfacesResponse EndGetNetworkInterfaces(System.IAsyncResult result) {
            return base.Channel.EndGetNetworkInterfaces(result);
        }
        
        /// <summary>
        /// Called by InvokeAsync, not by user code. The callback it forwards belongs to ClientBase
        /// and is what later triggers OnEndGetNetworkInterfaces.
        /// </summary>
        private System.IAsyncResult OnBeginGetNetworkInterfaces(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetNetworkInterfacesRequest request = ((GetNetworkInterfacesRequest)(inValues[0]));
            return this.BeginGetNetworkInterfaces(request, callback, asyncState);
        }
        
        /// <summary>
        /// The one-element array is the only way the response reaches the completed args, which
        /// read it from e.Results.
        /// </summary>
        private object[] OnEndGetNetworkInterfaces(System.IAsyncResult result) {
            GetNetworkInterfacesResponse retVal = this.EndGetNetworkInterfaces(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetNetworkInterfacesCompleted(object state) {
            // When the handler field is null at completion time, nothing is raised. A handler must
            // therefore be assigned before the reply arrives, not merely before the call.
            if ((this.getNetworkInterfacesHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.getNetworkInterfacesHandler(this, new GetNetworkInterfacesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNetworkInterfacesAsync(GetNetworkInterfacesRequest request) {
            this.GetNetworkInterfacesAsync(request, null);
        }
        
        /// <summary>
        /// Starting this operation does not block. The outcome, including any error, is reported
        /// only through getNetworkInterfacesHandler on the captured context.
        /// </summary>
        public void GetNetworkInterfacesAsync(GetNetworkInterfacesRequest request, object userState) {
            if ((this.onBeginGetNetworkInterfacesDelegate == null)) {
                this.onBeginGetNetworkInterfacesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetNetworkInterfaces);
            }
            if ((this.onEndGetNetworkInterfacesDelegate == null)) {
                this.onEndGetNetworkInterfacesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetNetworkInterfaces);
            }
            if ((this.onGetNetworkInterfacesCompletedDelegate == null)) {
                this.onGetNetworkInterfacesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNetworkInterfacesCompleted);
            }
            base.InvokeAsync(this.onBeginGetNetworkInterfacesDelegate, new object[] {
                        request}, this.onEndGetNetworkInterfacesDelegate, this.onGetNetworkInterfacesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Pushes interface settings to the device synchronously and returns the typed response
        /// from the channel.
        /// </summary>
        public SetNetworkInterfacesResponse SetNetworkInterfaces(SetNetworkInterfacesRequest request) {
            return base.Channel.SetNetworkInterfaces(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNetworkInterfaces(SetNetworkInterfacesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetNetworkInterfaces(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetNetworkInterfacesResponse EndSetNetworkInterfaces(System.IAsyncResult result) {
            return base.Channel.EndSetNetworkInterfaces(result);
        }
        
        private System.IAsyncResult OnBeginSetNetworkInterfaces(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetNetworkInterfacesRequest request = ((SetNetworkInterfacesRequest)(inValues[0]));
            return this.BeginSetNetworkInterfaces(request, callback, asyncState);
        }
        
        /// <summary>
        /// Exceptions from EndSetNetworkInterfaces do not escape to user code on this path.
        /// InvokeAsync captures them and they arrive as Error in the completed args.
        /// </summary>
        private object[] OnEndSetNetworkInterfaces(System.IAsyncResult result) {
            SetNetworkInterfacesResponse retVal = this.EndSetNetworkInterfaces(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetNetworkInterfacesCompleted(object state) {
            // The null test and the invoke both read the field directly, so the handler that was
            // assigned at that moment is the one that receives this completion.
            if ((this.setNetworkInterfacesHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.setNetworkInterfacesHandler(this, new SetNetworkInterfacesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetNetworkInterfacesAsync(SetNetworkInterfacesRequest request) {
            this.SetNetworkInterfacesAsync(request, null);
        }
        
        /// <summary>
        /// Follows the cache-then-invoke sequence: the begin, end and completed delegates are
        /// ensured first, then InvokeAsync starts the exchange with the request in slot 0.
        /// </summary>
        public void SetNetworkInterfacesAsync(SetNetworkInterfacesRequest request, object userState) {
            if ((this.onBeginSetNetworkInterfacesDelegate == null)) {
                this.onBeginSetNetworkInterfacesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetNetworkInterfaces);
            }
            if ((this.onEndSetNetworkInterfacesDelegate == null)) {
                this.onEndSetNetworkInterfacesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetNetworkInterfaces);
            }
            if ((this.onSetNetworkInterfacesCompletedDelegate == null)) {
                this.onSetNetworkInterfacesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNetworkInterfacesCompleted);
            }
            base.InvokeAsync(this.onBeginSetNetworkInterfacesDelegate, new object[] {
                        request}, this.onEndSetNetworkInterfacesDelegate, this.onSetNetworkInterfacesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Reads the device's network protocol settings, blocking until the reply or an exception
        /// arrives.
        /// </summary>
        public GetNetworkProtocolsResponse GetNetworkProtocols(GetNetworkProtocolsRequest request) {
            return base.Channel.GetNetworkProtocols(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNetworkProtocols(GetNetworkProtocolsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNetworkProtocols(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetNetworkProtocolsResponse EndGetNetworkProtocols(System.IAsyncResult result) {
            return base.Channel.EndGetNetworkProtocols(result);
        }
        
        /// <summary>
        /// Casts slot 0 back to GetNetworkProtocolsRequest. A mismatch with what
        /// GetNetworkProtocolsAsync packs would fail here, inside InvokeAsync, rather than at the
        /// call site.
        /// </summary>
        private System.IAsyncResult OnBeginGetNetworkProtocols(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetNetworkProtocolsRequest request = ((GetNetworkProtocolsRequest)(inValues[0]));
            return this.BeginGetNetworkProtocols(request, callback, asyncState);
        }
        
        private object[] OnEndGetNetworkProtocols(System.IAsyncResult result) {
            GetNetworkProtocolsResponse retVal = this.EndGetNetworkProtocols(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Cancelled is copied from the ClientBase args. This code has no cancellation path of its
        /// own, so its value depends solely on ClientBase.
        /// </summary>
        private void OnGetNetworkProtocolsCompleted(object state) {
            if ((this.getNetworkProtocolsHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.getNetworkProtocolsHandler(this, new GetNetworkProtocolsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNetworkProtocolsAsync(GetNetworkProtocolsRequest request) {
            this.GetNetworkProtocolsAsync(request, null);
        }
        
        /// <summary>
        /// Repeated calls reuse the cached delegates. Each call still gets its own completion
        /// carrying its own userState.
        /// </summary>
        public void GetNetworkProtocolsAsync(GetNetworkProtocolsRequest request, object userState) {
            if ((this.onBeginGetNetworkProtocolsDelegate == null)) {
                this.onBeginGetNetworkProtocolsDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetNetworkProtocols);
            }
            if ((this.onEndGetNetworkProtocolsDelegate == null)) {
                this.onEndGetNetworkProtocolsDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetNetworkProtocols);
            }
            if ((this.onGetNetworkProtocolsCompletedDelegate == null)) {
                this.onGetNetworkProtocolsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNetworkProtocolsCompleted);
            }
            base.InvokeAsync(this.onBeginGetNetworkProtocolsDelegate, new object[] {
                        request}, this.onEndGetNetworkProtocolsDelegate, this.onGetNetworkProtocolsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends protocol settings and waits for the device's answer on the calling thread.
        /// </summary>
        public SetNetworkProtocolsResponse SetNetworkProtocols(SetNetworkProtocolsRequest request) {
            return base.Channel.SetNetworkProtocols(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNetworkProtocols(SetNetworkProtocolsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetNetworkProtocols(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetNetworkProtocolsResponse EndSetNetworkProtocols(System.IAsyncResult result) {
            return base.Channel.EndSetNetworkProtocols(result);
        }
        
        private System.IAsyncResult OnBeginSetNetworkProtocols(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetNetworkProtocolsRequest request = ((SetNetworkProtocolsRequest)(inValues[0]));
            return this.BeginSetNetworkProtocols(request, callback, asyncState);
        }
        
        /// <summary>
        /// Returns exactly one element, matching the single-response shape that
        /// SetNetworkProtocolsCompletedEventArgs is built from.
        /// </summary>
        private object[] OnEndSetNetworkProtocols(System.IAsyncResult result) {
            SetNetworkProtocolsResponse retVal = this.EndSetNetworkProtocols(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetNetworkProtocolsCompleted(object state) {
            // The sender passed to setNetworkProtocolsHandler is this client, so one handler can
            // serve several clients and still tell them apart.
            if ((this.setNetworkProtocolsHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.setNetworkProtocolsHandler(this, new SetNetworkProtocolsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetNetworkProtocolsAsync(SetNetworkProtocolsRequest request) {
            this.SetNetworkProtocolsAsync(request, null);
        }
        
        /// <summary>
        /// The request is wrapped, not copied, into the in-values array. The same object reaches
        /// BeginSetNetworkProtocols.
        /// </summary>
        public void SetNetworkProtocolsAsync(SetNetworkProtocolsRequest request, object userState) {
            if ((this.onBeginSetNetworkProtocolsDelegate == null)) {
                this.onBeginSetNetworkProtocolsDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetNetworkProtocols);
            }
            if ((this.onEndSetNetworkProtocolsDelegate == null)) {
                this.onEndSetNetworkProtocolsDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetNetworkProtocols);
            }
            if ((this.onSetNetworkProtocolsCompletedDelegate == null)) {
                this.onSetNetworkProtocolsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNetworkProtocolsCompleted);
            }
            base.InvokeAsync(this.onBeginSetNetworkProtocolsDelegate, new object[] {
                        request}, this.onEndSetNetworkProtocolsDelegate, this.onSetNetworkProtocolsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Reads the default gateway configuration, blocking for the full round trip.
        /// </summary>
        public GetNetworkDefaultGatewayResponse GetNetworkDefaultGateway(GetNetworkDefaultGatewayRequest request) {
            return base.Channel.GetNetworkDefaultGateway(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetNetworkDefaultGateway(GetNetworkDefaultGatewayRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetNetworkDefaultGateway(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetNetworkDefaultGatewayResponse EndGetNetworkDefaultGateway(System.IAsyncResult result) {
            return base.Channel.EndGetNetworkDefaultGateway(result);
        }
        
        private System.IAsyncResult OnBeginGetNetworkDefaultGateway(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetNetworkDefaultGatewayRequest request = ((GetNetworkDefaultGatewayRequest)(inValues[0]));
            return this.BeginGetNetworkDefaultGateway(request, callback, asyncState);
        }
        
        /// <summary>
        /// Bridges EndGetNetworkDefaultGateway to the untyped EndOperationDelegate signature that
        /// ClientBase requires.
        /// </summary>
        private object[] OnEndGetNetworkDefaultGateway(System.IAsyncResult result) {
            GetNetworkDefaultGatewayResponse retVal = this.EndGetNetworkDefaultGateway(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetNetworkDefaultGatewayCompleted(object state) {
            if ((this.getNetworkDefaultGatewayHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.getNetworkDefaultGatewayHandler(this, new GetNetworkDefaultGatewayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetNetworkDefaultGatewayAsync(GetNetworkDefaultGatewayRequest request) {
            this.GetNetworkDefaultGatewayAsync(request, null);
        }
        
        /// <summary>
        /// Same three-delegate setup as the other operations. The completion ends in
        /// getNetworkDefaultGatewayHandler.
        /// </summary>
        public void GetNetworkDefaultGatewayAsync(GetNetworkDefaultGatewayRequest request, object userState) {
            if ((this.onBeginGetNetworkDefaultGatewayDelegate == null)) {
                this.onBeginGetNetworkDefaultGatewayDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetNetworkDefaultGateway);
            }
            if ((this.onEndGetNetworkDefaultGatewayDelegate == null)) {
                this.onEndGetNetworkDefaultGatewayDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetNetworkDefaultGateway);
            }
            if ((this.onGetNetworkDefaultGatewayCompletedDelegate == null)) {
                this.onGetNetworkDefaultGatewayCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetNetworkDefaultGatewayCompleted);
            }
            base.InvokeAsync(this.onBeginGetNetworkDefaultGatewayDelegate, new object[] {
                        request}, this.onEndGetNetworkDefaultGatewayDelegate, this.onGetNetworkDefaultGatewayCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the default gateway settings synchronously, and the caller gets the response or
        /// the channel's exception.
        /// </summary>
        public SetNetworkDefaultGatewayResponse SetNetworkDefaultGateway(SetNetworkDefaultGatewayRequest request) {
            return base.Channel.SetNetworkDefaultGateway(request);
        }
        
        /// <summary>
        /// Hidden from default IntelliSense listings by the EditorBrowsable attribute, but fully
        /// usable. Pair it with EndSetNetworkDefaultGateway on the same IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNetworkDefaultGateway(SetNetworkDefaultGatewayRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetNetworkDefaultGateway(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetNetworkDefaultGatewayResponse EndSetNetworkDefaultGateway(System.IAsyncResult result) {
            return base.Channel.EndSetNetworkDefaultGateway(result);
        }
        
        /// <summary>
        /// Runs inside InvokeAsync and expects slot 0 of inValues to hold the
        /// SetNetworkDefaultGatewayRequest.
        /// </summary>
        private System.IAsyncResult OnBeginSetNetworkDefaultGateway(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetNetworkDefaultGatewayRequest request = ((SetNetworkDefaultGatewayRequest)(inValues[0]));
            return this.BeginSetNetworkDefaultGateway(request, callback, asyncState);
        }
        
        private object[] OnEndSetNetworkDefaultGateway(System.IAsyncResult result) {
            SetNetworkDefaultGatewayResponse retVal = this.EndSetNetworkDefaultGateway(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the ClientBase completion into SetNetworkDefaultGatewayCompletedEventArgs. It
        /// raises nothing if setNetworkDefaultGatewayHandler is unset.
        /// </summary>
        private void OnSetNetworkDefaultGatewayCompleted(object state) {
            if ((this.setNetworkDefaultGatewayHandler != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.setNetworkDefaultGatewayHandler(this, new SetNetworkDefaultGatewayCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload without userState. It forwards a null state, so completions from calls made
        /// this way cannot be told apart by UserState.
        /// </summary>
        public void SetNetworkDefaultGatewayAsync(SetNetworkDefaultGatewayRequest request) {
            this.SetNetworkDefaultGatewayAsync(request, null);
        }
    }
}
