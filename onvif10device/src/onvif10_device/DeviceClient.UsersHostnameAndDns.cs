/*
 * Exposes device operations for users, the WSDL address, capabilities, hostname and DNS over a WCF
 * channel, most of them in three forms: a blocking call, a Begin/End pair, and an event-based
 * Async method. The blocking and Begin/End forms forward straight to base.Channel. The Async form
 * caches three delegates per operation and hands them to ClientBase.InvokeAsync, which calls the
 * OnBegin adapter with the request packed in an object array and calls the OnEnd adapter when the
 * channel finishes. It then posts the OnCompleted callback to the synchronization context captured
 * at the call, and that callback wraps the outcome in operation-specific event args and raises the
 * matching handler field if one is attached.
 */
namespace onvif10_device {
    using System;


    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        
        /// <summary>
        /// Each delegate is created on the first call and reused afterwards. The request travels to
        /// the begin adapter as element 0 of the object array. userState comes back unchanged in
        /// the completed event args, so a caller running several calls at once can tell their
        /// results apart.
        /// </summary>
        public void SetRemoteUserAsync(SetRemoteUserRequest request, object userState) {
            if ((this.onBeginSetRemoteUserDelegate == null)) {
                this.onBeginSetRemoteUserDelegate = new BeginOperationDelegate(this.OnBeginSetRemoteUser);
            }
            if ((this.onEndSetRemoteUserDelegate == null)) {
                this.onEndSetRemoteUserDelegate = new EndOperationDelegate(this.OnEndSetRemoteUser);
            }
            if ((this.onSetRemoteUserCompletedDelegate == null)) {
                this.onSetRemoteUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRemoteUserCompleted);
            }
            // InvokeAsync runs begin, then end, then posts the completed callback. The order of
            // the arguments matters: the begin adapter reads inValues[0], and the completed
            // callback expects the results array that the end adapter builds.
            base.InvokeAsync(this.onBeginSetRemoteUserDelegate, new object[] {
                        request}, this.onEndSetRemoteUserDelegate, this.onSetRemoteUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread for the full round trip. Faults and communication errors from
        /// the channel reach the caller as exceptions, and nothing in this method catches them.
        /// </summary>
        public GetUsersResponse GetUsers(GetUsersRequest request) {
            return base.Channel.GetUsers(request);
        }
        
        /// <summary>
        /// Advanced browsable state hides this APM member from default IntelliSense listings. The
        /// IAsyncResult it returns must be passed to EndGetUsers to collect the response or the
        /// exception.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetUsers(GetUsersRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUsers(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetUsersResponse EndGetUsers(System.IAsyncResult result) {
            return base.Channel.EndGetUsers(result);
        }
        
        /// <summary>
        /// Matches BeginOperationDelegate. Index 0 is the only slot GetUsersAsync fills, so the
        /// cast fails with InvalidCastException if anything else is placed there.
        /// </summary>
        private System.IAsyncResult OnBeginGetUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetUsersRequest request = ((GetUsersRequest)(inValues[0]));
            return this.BeginGetUsers(request, callback, asyncState);
        }
        
        /// <summary>
        /// Matches EndOperationDelegate. The one-element array becomes Results in
        /// InvokeAsyncCompletedEventArgs. If EndGetUsers throws, ClientBase captures the exception
        /// and reports it through Error instead of letting it escape.
        /// </summary>
        private object[] OnEndGetUsers(System.IAsyncResult result) {
            GetUsersResponse retVal = this.EndGetUsers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs on the context captured when GetUsersAsync was called. That is the UI thread under
        /// WinForms or WPF, or a pool thread if there is none. If no handler is attached, the
        /// outcome, including any error, is silently dropped.
        /// </summary>
        private void OnGetUsersCompleted(object state) {
            if ((this.getUsersHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getUsersHandler(this, new GetUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// With a null userState, a handler cannot tell overlapping GetUsers calls apart through
        /// UserState.
        /// </summary>
        public void GetUsersAsync(GetUsersRequest request) {
            this.GetUsersAsync(request, null);
        }
        
        /// <summary>
        /// Returns at once without waiting; the result arrives only through getUsersHandler. The
        /// three cached delegates are shared by every GetUsersAsync call on this client instance.
        /// </summary>
        public void GetUsersAsync(GetUsersRequest request, object userState) {
            if ((this.onBeginGetUsersDelegate == null)) {
                this.onBeginGetUsersDelegate = new BeginOperationDelegate(this.OnBeginGetUsers);
            }
            if ((this.onEndGetUsersDelegate == null)) {
                this.onEndGetUsersDelegate = new EndOperationDelegate(this.OnEndGetUsers);
            }
            if ((this.onGetUsersCompletedDelegate == null)) {
                this.onGetUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUsersCompleted);
            }
            base.InvokeAsync(this.onBeginGetUsersDelegate, new object[] {
                        request}, this.onEndGetUsersDelegate, this.onGetUsersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The calling thread waits until the device replies or the binding's send timeout expires.
        /// Calling this from a UI thread freezes that thread for the whole exchange.
        /// </summary>
        public CreateUsersResponse CreateUsers(CreateUsersRequest request) {
            return base.Channel.CreateUsers(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateUsers(CreateUsersRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateUsers(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CreateUsersResponse EndCreateUsers(System.IAsyncResult result) {
            return base.Channel.EndCreateUsers(result);
        }
        
        /// <summary>
        /// The request is unpacked from the array slot that CreateUsersAsync filled.
        /// BeginCreateUsers then starts the channel call with the callback that InvokeAsync
        /// supplies.
        /// </summary>
        private System.IAsyncResult OnBeginCreateUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CreateUsersRequest request = ((CreateUsersRequest)(inValues[0]));
            return this.BeginCreateUsers(request, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the channel call that began in OnBeginCreateUsers. The response is boxed as
        /// the array's only element, so the completed event args see Results of length 1.
        /// </summary>
        private object[] OnEndCreateUsers(System.IAsyncResult result) {
            CreateUsersResponse retVal = this.EndCreateUsers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The InvokeAsyncCompletedEventArgs is re-wrapped as CreateUsersCompletedEventArgs,
        /// carrying over the results, error, cancel flag and userState. Subscribers to
        /// createUsersHandler should check Error before they read the result.
        /// </summary>
        private void OnCreateUsersCompleted(object state) {
            if ((this.createUsersHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.createUsersHandler(this, new CreateUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateUsersAsync(CreateUsersRequest request) {
            this.CreateUsersAsync(request, null);
        }
        
        /// <summary>
        /// The delegate fields follow a null-check-then-create pattern, so the first call per
        /// instance allocates them and later calls reuse them. The request is sent once per call; a
        /// second call is a separate exchange with the device.
        /// </summary>
        public void CreateUsersAsync(CreateUsersRequest request, object userState) {
            if ((this.onBeginCreateUsersDelegate == null)) {
                this.onBeginCreateUsersDelegate = new BeginOperationDelegate(this.OnBeginCreateUsers);
            }
            if ((this.onEndCreateUsersDelegate == null)) {
                this.onEndCreateUsersDelegate = new EndOperationDelegate(this.OnEndCreateUsers);
            }
            if ((this.onCreateUsersCompletedDelegate == null)) {
                this.onCreateUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateUsersCompleted);
            }
            base.InvokeAsync(this.onBeginCreateUsersDelegate, new object[] {
                        request}, this.onEndCreateUsersDelegate, this.onCreateUsersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A plain pass-through to the channel, with no local validation of the request. Whatever
        /// the device or binding rejects comes back as an exception.
        /// </summary>
        public DeleteUsersResponse DeleteUsers(DeleteUsersRequest request) {
            return base.Channel.DeleteUsers(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteUsers(DeleteUsersRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteUsers(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DeleteUsersResponse EndDeleteUsers(System.IAsyncResult result) {
            return base.Channel.EndDeleteUsers(result);
        }
        
        /// <summary>
        /// inValues is the array built in DeleteUsersAsync. Only element 0 is read, and any extra
        /// elements would be ignored.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DeleteUsersRequest request = ((DeleteUsersRequest)(inValues[0]));
            return this.BeginDeleteUsers(request, callback, asyncState);
        }
        
        private object[] OnEndDeleteUsers(System.IAsyncResult result) {
            DeleteUsersResponse retVal = this.EndDeleteUsers(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised only if deleteUsersHandler is non-null at the moment the callback runs. A handler
        /// attached after completion never sees this result.
        /// </summary>
        private void OnDeleteUsersCompleted(object state) {
            if ((this.deleteUsersHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.deleteUsersHandler(this, new DeleteUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteUsersAsync(DeleteUsersRequest request) {
            this.DeleteUsersAsync(request, null);
        }
        
        /// <summary>
        /// As with the other Async methods, a failure does not throw here. It is delivered later
        /// through Error on DeleteUsersCompletedEventArgs.
        /// </summary>
        public void DeleteUsersAsync(DeleteUsersRequest request, object userState) {
            if ((this.onBeginDeleteUsersDelegate == null)) {
                this.onBeginDeleteUsersDelegate = new BeginOperationDelegate(this.OnBeginDeleteUsers);
            }
            if ((this.onEndDeleteUsersDelegate == null)) {
                this.onEndDeleteUsersDelegate = new EndOperationDelegate(this.OnEndDeleteUsers);
            }
            if ((this.onDeleteUsersCompletedDelegate == null)) {
                this.onDeleteUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteUsersCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteUsersDelegate, new object[] {
                        request}, this.onEndDeleteUsersDelegate, this.onDeleteUsersCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous form. The response object is what the channel deserialized from the device's
        /// reply.
        /// </summary>
        public SetUserResponse SetUser(SetUserRequest request) {
            return base.Channel.SetUser(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetUser(SetUserRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetUser(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetUserResponse EndSetUser(System.IAsyncResult result) {
            return base.Channel.EndSetUser(result);
        }
        
        private System.IAsyncResult OnBeginSetUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetUserRequest request = ((SetUserRequest)(inValues[0]));
            return this.BeginSetUser(request, callback, asyncState);
        }
        
        /// <summary>
        /// The end call may rethrow a fault that occurred on the device. ClientBase turns that into
        /// Error on the completed args, and Results is then left without a response.
        /// </summary>
        private object[] OnEndSetUser(System.IAsyncResult result) {
            SetUserResponse retVal = this.EndSetUser(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Dispatches SetUser outcomes to setUserHandler, passing this client as the sender so one
        /// handler can serve several clients.
        /// </summary>
        private void OnSetUserCompleted(object state) {
            if ((this.setUserHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.setUserHandler(this, new SetUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetUserAsync(SetUserRequest request) {
            this.SetUserAsync(request, null);
        }
        
        /// <summary>
        /// The callback is posted through a SendOrPostCallback, so setUserHandler runs on the
        /// caller's synchronization context rather than on the I/O thread that finished the call.
        /// </summary>
        public void SetUserAsync(SetUserRequest request, object userState) {
            if ((this.onBeginSetUserDelegate == null)) {
                this.onBeginSetUserDelegate = new BeginOperationDelegate(this.OnBeginSetUser);
            }
            if ((this.onEndSetUserDelegate == null)) {
                this.onEndSetUserDelegate = new EndOperationDelegate(this.OnEndSetUser);
            }
            if ((this.onSetUserCompletedDelegate == null)) {
                this.onSetUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetUserCompleted);
            }
            base.InvokeAsync(this.onBeginSetUserDelegate, new object[] {
                        request}, this.onEndSetUserDelegate, this.onSetUserCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the request to the channel and returns the reply unchanged. Any address it
        /// contains is taken from the device and is not checked here.
        /// </summary>
        public GetWsdlUrlResponse GetWsdlUrl(GetWsdlUrlRequest request) {
            return base.Channel.GetWsdlUrl(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetWsdlUrl(GetWsdlUrlRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetWsdlUrl(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetWsdlUrlResponse EndGetWsdlUrl(System.IAsyncResult result) {
            return base.Channel.EndGetWsdlUrl(result);
        }
        
        private System.IAsyncResult OnBeginGetWsdlUrl(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetWsdlUrlRequest request = ((GetWsdlUrlRequest)(inValues[0]));
            return this.BeginGetWsdlUrl(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the single GetWsdlUrlResponse so it matches the object[] shape that
        /// EndOperationDelegate requires.
        /// </summary>
        private object[] OnEndGetWsdlUrl(System.IAsyncResult result) {
            GetWsdlUrlResponse retVal = this.EndGetWsdlUrl(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// state is always the InvokeAsyncCompletedEventArgs that ClientBase creates for this
        /// operation. The cast is unchecked because only InvokeAsync posts this callback.
        /// </summary>
        private void OnGetWsdlUrlCompleted(object state) {
            if ((this.getWsdlUrlHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getWsdlUrlHandler(this, new GetWsdlUrlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetWsdlUrlAsync(GetWsdlUrlRequest request) {
            this.GetWsdlUrlAsync(request, null);
        }
        
        /// <summary>
        /// Follows the same lazy delegate caching and InvokeAsync flow as the other Async methods.
        /// Only the request types and the handler field differ.
        /// </summary>
        public void GetWsdlUrlAsync(GetWsdlUrlRequest request, object userState) {
            if ((this.onBeginGetWsdlUrlDelegate == null)) {
                this.onBeginGetWsdlUrlDelegate = new BeginOperationDelegate(this.OnBeginGetWsdlUrl);
            }
            if ((this.onEndGetWsdlUrlDelegate == null)) {
                this.onEndGetWsdlUrlDelegate = new EndOperationDelegate(this.OnEndGetWsdlUrl);
            }
            if ((this.onGetWsdlUrlCompletedDelegate == null)) {
                this.onGetWsdlUrlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetWsdlUrlCompleted);
            }
            base.InvokeAsync(this.onBeginGetWsdlUrlDelegate, new object[] {
                        request}, this.onEndGetWsdlUrlDelegate, this.onGetWsdlUrlCompletedDelegate, userState);
        }
        
        /// <summary>
        /// A blocking call. Its response type is separate from the event args that
        /// GetCapabilitiesAsync delivers.
        /// </summary>
        public GetCapabilitiesResponse GetCapabilities(GetCapabilitiesRequest request) {
            return base.Channel.GetCapabilities(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCapabilities(GetCapabilitiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCapabilities(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetCapabilitiesResponse EndGetCapabilities(System.IAsyncResult result) {
            return base.Channel.EndGetCapabilities(result);
        }
        
        /// <summary>
        /// BeginGetCapabilities receives the AsyncCallback from InvokeAsync. That callback later
        /// drives OnEndGetCapabilities and then the completed dispatch.
        /// </summary>
        private System.IAsyncResult OnBeginGetCapabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetCapabilitiesRequest request = ((GetCapabilitiesRequest)(inValues[0]));
            return this.BeginGetCapabilities(request, callback, asyncState);
        }
        
        private object[] OnEndGetCapabilities(System.IAsyncResult result) {
            GetCapabilitiesResponse retVal = this.EndGetCapabilities(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Cancelled is copied through unchanged from the InvokeAsyncCompletedEventArgs. Nothing in
        /// this class sets it itself.
        /// </summary>
        private void OnGetCapabilitiesCompleted(object state) {
            if ((this.getCapabilitiesHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getCapabilitiesHandler(this, new GetCapabilitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCapabilitiesAsync(GetCapabilitiesRequest request) {
            this.GetCapabilitiesAsync(request, null);
        }
        
        /// <summary>
        /// The three delegates are reused across calls. Concurrent GetCapabilitiesAsync calls are
        /// told apart only by the userState each one passed in.
        /// </summary>
        public void GetCapabilitiesAsync(GetCapabilitiesRequest request, object userState) {
            if ((this.onBeginGetCapabilitiesDelegate == null)) {
                this.onBeginGetCapabilitiesDelegate = new BeginOperationDelegate(this.OnBeginGetCapabilities);
            }
            if ((this.onEndGetCapabilitiesDelegate == null)) {
                this.onEndGetCapabilitiesDelegate = new EndOperationDelegate(this.OnEndGetCapabilities);
            }
            if ((this.onGetCapabilitiesCompletedDelegate == null)) {
                this.onGetCapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCapabilitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetCapabilitiesDelegate, new object[] {
                        request}, this.onEndGetCapabilitiesDelegate, this.onGetCapabilitiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous call that waits for the device's reply before returning.
        /// </summary>
        public GetHostnameResponse GetHostname(GetHostnameRequest request) {
            return base.Channel.GetHostname(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetHostname(GetHostnameRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetHostname(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetHostnameResponse EndGetHostname(System.IAsyncResult result) {
            return base.Channel.EndGetHostname(result);
        }
        
        private System.IAsyncResult OnBeginGetHostname(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetHostnameRequest request = ((GetHostnameRequest)(inValues[0]));
            return this.BeginGetHostname(request, callback, asyncState);
        }
        
        /// <summary>
        /// Any exception from EndGetHostname leaves this method. ClientBase catches it and reports
        /// it through Error instead of returning a results array.
        /// </summary>
        private object[] OnEndGetHostname(System.IAsyncResult result) {
            GetHostnameResponse retVal = this.EndGetHostname(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The handler runs only if getHostnameHandler is set. The GetHostnameCompletedEventArgs
        /// carries the same results array that OnEndGetHostname built.
        /// </summary>
        private void OnGetHostnameCompleted(object state) {
            if ((this.getHostnameHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getHostnameHandler(this, new GetHostnameCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetHostnameAsync(GetHostnameRequest request) {
            this.GetHostnameAsync(request, null);
        }
        
        /// <summary>
        /// Returns before the request is sent or answered. Callers read the hostname only inside
        /// getHostnameHandler.
        /// </summary>
        public void GetHostnameAsync(GetHostnameRequest request, object userState) {
            if ((this.onBeginGetHostnameDelegate == null)) {
                this.onBeginGetHostnameDelegate = new BeginOperationDelegate(this.OnBeginGetHostname);
            }
            if ((this.onEndGetHostnameDelegate == null)) {
                this.onEndGetHostnameDelegate = new EndOperationDelegate(this.OnEndGetHostname);
            }
            if ((this.onGetHostnameCompletedDelegate == null)) {
                this.onGetHostnameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetHostnameCompleted);
            }
            base.InvokeAsync(this.onBeginGetHostnameDelegate, new object[] {
                        request}, this.onEndGetHostnameDelegate, this.onGetHostnameCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the new hostname request and blocks until the device answers or the channel
        /// throws.
        /// </summary>
        public SetHostnameResponse SetHostname(SetHostnameRequest request) {
            return base.Channel.SetHostname(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetHostname(SetHostnameRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetHostname(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetHostnameResponse EndSetHostname(System.IAsyncResult result) {
            return base.Channel.EndSetHostname(result);
        }
        
        /// <summary>
        /// The cast relies on SetHostnameAsync having placed a SetHostnameRequest at index 0 of the
        /// array.
        /// </summary>
        private System.IAsyncResult OnBeginSetHostname(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetHostnameRequest request = ((SetHostnameRequest)(inValues[0]));
            return this.BeginSetHostname(request, callback, asyncState);
        }
        
        private object[] OnEndSetHostname(System.IAsyncResult result) {
            SetHostnameResponse retVal = this.EndSetHostname(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The sender argument is this client instance, and the event args keep the userState from
        /// the original SetHostnameAsync call.
        /// </summary>
        private void OnSetHostnameCompleted(object state) {
            if ((this.setHostnameHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.setHostnameHandler(this, new SetHostnameCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetHostnameAsync(SetHostnameRequest request) {
            this.SetHostnameAsync(request, null);
        }
        
        /// <summary>
        /// Fire-and-notify: the method returns at once, and the outcome reaches setHostnameHandler
        /// on the captured synchronization context.
        /// </summary>
        public void SetHostnameAsync(SetHostnameRequest request, object userState) {
            if ((this.onBeginSetHostnameDelegate == null)) {
                this.onBeginSetHostnameDelegate = new BeginOperationDelegate(this.OnBeginSetHostname);
            }
            if ((this.onEndSetHostnameDelegate == null)) {
                this.onEndSetHostnameDelegate = new EndOperationDelegate(this.OnEndSetHostname);
            }
            if ((this.onSetHostnameCompletedDelegate == null)) {
                this.onSetHostnameCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetHostnameCompleted);
            }
            base.InvokeAsync(this.onBeginSetHostnameDelegate, new object[] {
                        request}, this.onEndSetHostnameDelegate, this.onSetHostnameCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards to the channel like the other synchronous methods. The request's content
        /// determines what the device does, and nothing here inspects it.
        /// </summary>
        public SetHostnameFromDHCPResponse SetHostnameFromDHCP(SetHostnameFromDHCPRequest request) {
            return base.Channel.SetHostnameFromDHCP(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetHostnameFromDHCP(SetHostnameFromDHCPRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetHostnameFromDHCP(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetHostnameFromDHCPResponse EndSetHostnameFromDHCP(System.IAsyncResult result) {
            return base.Channel.EndSetHostnameFromDHCP(result);
        }
        
        private System.IAsyncResult OnBeginSetHostnameFromDHCP(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetHostnameFromDHCPRequest request = ((SetHostnameFromDHCPRequest)(inValues[0]));
            return this.BeginSetHostnameFromDHCP(request, callback, asyncState);
        }
        
        /// <summary>
        /// Produces the one-element results array for SetHostnameFromDHCPCompletedEventArgs, or
        /// lets an end-call exception flow into Error.
        /// </summary>
        private object[] OnEndSetHostnameFromDHCP(System.IAsyncResult result) {
            SetHostnameFromDHCPResponse retVal = this.EndSetHostnameFromDHCP(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Note that the handler field is setHostnameFromDhcpHandler, spelled differently from the
        /// operation name. Attach to that field's event to receive these completions.
        /// </summary>
        private void OnSetHostnameFromDHCPCompleted(object state) {
            if ((this.setHostnameFromDhcpHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.setHostnameFromDhcpHandler(this, new SetHostnameFromDHCPCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetHostnameFromDHCPAsync(SetHostnameFromDHCPRequest request) {
            this.SetHostnameFromDHCPAsync(request, null);
        }
        
        /// <summary>
        /// Each call passes its own request array to InvokeAsync. Only the delegates are shared, so
        /// calls that overlap do not overwrite each other's requests.
        /// </summary>
        public void SetHostnameFromDHCPAsync(SetHostnameFromDHCPRequest request, object userState) {
            if ((this.onBeginSetHostnameFromDHCPDelegate == null)) {
                this.onBeginSetHostnameFromDHCPDelegate = new BeginOperationDelegate(this.OnBeginSetHostnameFromDHCP);
            }
            if ((this.onEndSetHostnameFromDHCPDelegate == null)) {
                this.onEndSetHostnameFromDHCPDelegate = new EndOperationDelegate(this.OnEndSetHostnameFromDHCP);
            }
            if ((this.onSetHostnameFromDHCPCompletedDelegate == null)) {
                this.onSetHostnameFromDHCPCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetHostnameFromDHCPCompleted);
            }
            base.InvokeAsync(this.onBeginSetHostnameFromDHCPDelegate, new object[] {
                        request}, this.onEndSetHostnameFromDHCPDelegate, this.onSetHostnameFromDHCPCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The response comes straight from the channel. Its contents reflect the device's reply at
        /// the time of the call.
        /// </summary>
        public GetDNSResponse GetDNS(GetDNSRequest request) {
            return base.Channel.GetDNS(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDNS(GetDNSRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDNS(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetDNSResponse EndGetDNS(System.IAsyncResult result) {
            return base.Channel.EndGetDNS(result);
        }
        
        /// <summary>
        /// Reads the request from inValues[0] and starts the channel call. The returned
        /// IAsyncResult is what ClientBase later hands to OnEndGetDNS.
        /// </summary>
        private System.IAsyncResult OnBeginGetDNS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetDNSRequest request = ((GetDNSRequest)(inValues[0]));
            return this.BeginGetDNS(request, callback, asyncState);
        }
        
        private object[] OnEndGetDNS(System.IAsyncResult result) {
            GetDNSResponse retVal = this.EndGetDNS(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The DNS results reach getDnsHandler wrapped in GetDNSCompletedEventArgs. If the handler
        /// is null, the results are discarded.
        /// </summary>
        private void OnGetDNSCompleted(object state) {
            if ((this.getDnsHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getDnsHandler(this, new GetDNSCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDNSAsync(GetDNSRequest request) {
            this.GetDNSAsync(request, null);
        }
        
        /// <summary>
        /// Uses the same lazy caching as the other Async methods, so the first GetDNSAsync call on
        /// an instance allocates the three delegates.
        /// </summary>
        public void GetDNSAsync(GetDNSRequest request, object userState) {
            if ((this.onBeginGetDNSDelegate == null)) {
                this.onBeginGetDNSDelegate = new BeginOperationDelegate(this.OnBeginGetDNS);
            }
            if ((this.onEndGetDNSDelegate == null)) {
                this.onEndGetDNSDelegate = new EndOperationDelegate(this.OnEndGetDNS);
            }
            if ((this.onGetDNSCompletedDelegate == null)) {
                this.onGetDNSCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDNSCompleted);
            }
            base.InvokeAsync(this.onBeginGetDNSDelegate, new object[] {
                        request}, this.onEndGetDNSDelegate, this.onGetDNSCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the DNS settings and blocks until the device acknowledges them or the channel
        /// throws.
        /// </summary>
        public SetDNSResponse SetDNS(SetDNSRequest request) {
            return base.Channel.SetDNS(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDNS(SetDNSRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetDNS(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetDNSResponse EndSetDNS(System.IAsyncResult result) {
            return base.Channel.EndSetDNS(result);
        }
        
        /// <summary>
        /// Unpacks the SetDNSRequest from the array that the Async entry point built and starts the
        /// channel call.
        /// </summary>
        private System.IAsyncResult OnBeginSetDNS(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetDNSRequest request = ((SetDNSRequest)(inValues[0]));
            return this.BeginSetDNS(request, callback, asyncState);
        }
        
        /// <summary>
        /// The response is wrapped as the single element that SetDNSCompletedEventArgs receives as
        /// Results.
        /// </summary>
        private object[] OnEndSetDNS(System.IAsyncResult result) {
            SetDNSResponse retVal = this.EndSetDNS(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised on the captured synchronization context. With no setDnsHandler attached, both the
        /// response and any error are lost.
        /// </summary>
        private void OnSetDNSCompleted(object state) {
            if ((this.setDnsHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.setDnsHandler(this, new SetDNSCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Delegates to the two-argument overload with a null userState, so UserState in the
        /// completed args is null.
        /// </summary>
        public void SetDNSAsync(SetDNSRequest request) {
            this.SetDNSAsync(request, null);
        }
    }
}
