#pragma warning disable 1591

namespace onvif10_device {
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {

        /// <summary>
        /// Each null check builds a delegate only while its field is still empty, so the first call
        /// on this client creates all three and later calls reuse them. userState comes back
        /// unchanged in the completed event arguments, which lets a handler match a result to its
        /// call when several calls are in flight.
        /// </summary>
        public void GetCertificatesAsync(GetCertificatesRequest request, object userState) {
            if ((this.onBeginGetCertificatesDelegate == null)) {
                this.onBeginGetCertificatesDelegate = new BeginOperationDelegate(this.OnBeginGetCertificates);
            }
            if ((this.onEndGetCertificatesDelegate == null)) {
                this.onEndGetCertificatesDelegate = new EndOperationDelegate(this.OnEndGetCertificates);
            }
            if ((this.onGetCertificatesCompletedDelegate == null)) {
                this.onGetCertificatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCertificatesCompleted);
            }
            // The request travels as the only element of an object array because InvokeAsync
            // passes input values untyped. OnBeginGetCertificates must read it back from index 0,
            // so the array layout and that cast have to change together.
            base.InvokeAsync(this.onBeginGetCertificatesDelegate, new object[] {
                        request}, this.onEndGetCertificatesDelegate, this.onGetCertificatesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the channel returns. Nothing here catches exceptions, so
        /// any fault or communication failure the channel raises reaches the caller as it is.
        /// </summary>
        public GetCertificatesStatusResponse GetCertificatesStatus(GetCertificatesStatusRequest request) {
            return base.Channel.GetCertificatesStatus(request);
        }
        
        /// <summary>
        /// The Advanced browsable state lets editors hide this Begin/End pair from default
        /// completion lists. The IAsyncResult returned here is the token that
        /// EndGetCertificatesStatus needs to collect the response.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCertificatesStatus(GetCertificatesStatusRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCertificatesStatus(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetCertificatesStatusResponse EndGetCertificatesStatus(System.IAsyncResult result) {
            return base.Channel.EndGetCertificatesStatus(result);
        }
        
        /// <summary>
        /// Matches the BeginOperationDelegate shape that InvokeAsync expects: it unpacks the
        /// untyped input array and passes on the framework's own callback and state, which
        /// InvokeAsync needs so it knows when to run the end step.
        /// </summary>
        private System.IAsyncResult OnBeginGetCertificatesStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // A null element casts to a null request without error. An element of any other type
            // throws InvalidCastException before a message is sent.
            GetCertificatesStatusRequest request = ((GetCertificatesStatusRequest)(inValues[0]));
            return this.BeginGetCertificatesStatus(request, callback, asyncState);
        }
        
        /// <summary>
        /// Matches the EndOperationDelegate shape: the single typed response becomes a one-element
        /// array, and that array is the Results value copied into the completed event arguments, so
        /// the response sits at position 0.
        /// </summary>
        private object[] OnEndGetCertificatesStatus(System.IAsyncResult result) {
            GetCertificatesStatusResponse retVal = this.EndGetCertificatesStatus(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync invokes once the operation has ended. If
        /// nobody has subscribed, the outcome, including any error, is dropped.
        /// </summary>
        private void OnGetCertificatesStatusCompleted(object state) {
            if ((this.GetCertificatesStatusCompleted != null)) {
                // The state is the InvokeAsyncCompletedEventArgs that InvokeAsync built. Its
                // results, error, cancellation flag and user state are copied into the
                // operation-specific type, so handlers receive a typed event argument.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCertificatesStatusCompleted(this, new GetCertificatesStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Shorthand for the two-argument overload with a null user state. It is enough when the
        /// handler does not need to tell overlapping calls apart.
        /// </summary>
        public void GetCertificatesStatusAsync(GetCertificatesStatusRequest request) {
            this.GetCertificatesStatusAsync(request, null);
        }
        
        /// <summary>
        /// Worked trace for a call with userState 7: inValues becomes {request},
        /// OnBeginGetCertificatesStatus casts element 0 back to the request,
        /// OnEndGetCertificatesStatus returns {response}, and GetCertificatesStatusCompleted fires
        /// with that array, a null error on success, and user state 7.
        /// </summary>
        public void GetCertificatesStatusAsync(GetCertificatesStatusRequest request, object userState) {
            if ((this.onBeginGetCertificatesStatusDelegate == null)) {
                this.onBeginGetCertificatesStatusDelegate = new BeginOperationDelegate(this.OnBeginGetCertificatesStatus);
            }
            if ((this.onEndGetCertificatesStatusDelegate == null)) {
                this.onEndGetCertificatesStatusDelegate = new EndOperationDelegate(this.OnEndGetCertificatesStatus);
            }
            if ((this.onGetCertificatesStatusCompletedDelegate == null)) {
                this.onGetCertificatesStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCertificatesStatusCompleted);
            }
            base.InvokeAsync(this.onBeginGetCertificatesStatusDelegate, new object[] {
                        request}, this.onEndGetCertificatesStatusDelegate, this.onGetCertificatesStatusCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Uses the same synchronous forwarding as the other blocking methods. The request object
        /// goes to the channel exactly as the caller built it.
        /// </summary>
        public SetCertificatesStatusResponse SetCertificatesStatus(SetCertificatesStatusRequest request) {
            return base.Channel.SetCertificatesStatus(request);
        }
        
        /// <summary>
        /// callback and asyncState go to the channel untouched. By the IAsyncResult convention, the
        /// same asyncState comes back as result.AsyncState, which is the usual place to keep the
        /// context the End call needs.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetCertificatesStatus(SetCertificatesStatusRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetCertificatesStatus(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetCertificatesStatusResponse EndSetCertificatesStatus(System.IAsyncResult result) {
            return base.Channel.EndSetCertificatesStatus(result);
        }
        
        private System.IAsyncResult OnBeginSetCertificatesStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast depends on SetCertificatesStatusAsync having put a
            // SetCertificatesStatusRequest at index 0 of the array.
            SetCertificatesStatusRequest request = ((SetCertificatesStatusRequest)(inValues[0]));
            return this.BeginSetCertificatesStatus(request, callback, asyncState);
        }
        
        /// <summary>
        /// The response is wrapped even though there is only one value, because an
        /// EndOperationDelegate must return an object array.
        /// </summary>
        private object[] OnEndSetCertificatesStatus(System.IAsyncResult result) {
            SetCertificatesStatusResponse retVal = this.EndSetCertificatesStatus(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The handler is looked up when the operation finishes, not when it starts. A subscriber
        /// added after the Async call but before completion is still invoked.
        /// </summary>
        private void OnSetCertificatesStatusCompleted(object state) {
            if ((this.SetCertificatesStatusCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetCertificatesStatusCompleted(this, new SetCertificatesStatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetCertificatesStatusAsync(SetCertificatesStatusRequest request) {
            this.SetCertificatesStatusAsync(request, null);
        }
        
        /// <summary>
        /// The null checks make delegate creation happen once per client. After the first call, the
        /// three fields hold delegates bound to this instance, so a later call allocates only the
        /// one-element input array.
        /// </summary>
        public void SetCertificatesStatusAsync(SetCertificatesStatusRequest request, object userState) {
            if ((this.onBeginSetCertificatesStatusDelegate == null)) {
                this.onBeginSetCertificatesStatusDelegate = new BeginOperationDelegate(this.OnBeginSetCertificatesStatus);
            }
            if ((this.onEndSetCertificatesStatusDelegate == null)) {
                this.onEndSetCertificatesStatusDelegate = new EndOperationDelegate(this.OnEndSetCertificatesStatus);
            }
            if ((this.onSetCertificatesStatusCompletedDelegate == null)) {
                this.onSetCertificatesStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetCertificatesStatusCompleted);
            }
            // Returns as soon as the operation has been started. The result arrives only through
            // SetCertificatesStatusCompleted, so subscribing before the call guarantees the
            // handler sees it.
            base.InvokeAsync(this.onBeginSetCertificatesStatusDelegate, new object[] {
                        request}, this.onEndSetCertificatesStatusDelegate, this.onSetCertificatesStatusCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the channel returns a DeleteCertificatesResponse or throws.
        /// </summary>
        public DeleteCertificatesResponse DeleteCertificates(DeleteCertificatesRequest request) {
            return base.Channel.DeleteCertificates(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteCertificates(DeleteCertificatesRequest request, System.AsyncCallback callback, object asyncState) {
            // Must be paired with EndDeleteCertificates on the returned IAsyncResult to obtain the
            // response and to observe any failure of the call.
            return base.Channel.BeginDeleteCertificates(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DeleteCertificatesResponse EndDeleteCertificates(System.IAsyncResult result) {
            return base.Channel.EndDeleteCertificates(result);
        }
        
        private System.IAsyncResult OnBeginDeleteCertificates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DeleteCertificatesRequest request = ((DeleteCertificatesRequest)(inValues[0]));
            return this.BeginDeleteCertificates(request, callback, asyncState);
        }
        
        /// <summary>
        /// Called by InvokeAsync after the begin step signals completion. EndDeleteCertificates may
        /// throw at this point, and the thrown error ends up as the Error of the completed event
        /// arguments.
        /// </summary>
        private object[] OnEndDeleteCertificates(System.IAsyncResult result) {
            DeleteCertificatesResponse retVal = this.EndDeleteCertificates(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The cancelled flag and error from InvokeAsync are passed through unchanged, so a handler
        /// can tell success, failure and cancellation apart from one argument object.
        /// </summary>
        private void OnDeleteCertificatesCompleted(object state) {
            if ((this.DeleteCertificatesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteCertificatesCompleted(this, new DeleteCertificatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteCertificatesAsync(DeleteCertificatesRequest request) {
            this.DeleteCertificatesAsync(request, null);
        }
        
        /// <summary>
        /// Follows the same three-delegate pattern. Each operation has its own fields, so starting
        /// DeleteCertificatesAsync never disturbs delegates cached for any other operation.
        /// </summary>
        public void DeleteCertificatesAsync(DeleteCertificatesRequest request, object userState) {
            if ((this.onBeginDeleteCertificatesDelegate == null)) {
                this.onBeginDeleteCertificatesDelegate = new BeginOperationDelegate(this.OnBeginDeleteCertificates);
            }
            if ((this.onEndDeleteCertificatesDelegate == null)) {
                this.onEndDeleteCertificatesDelegate = new EndOperationDelegate(this.OnEndDeleteCertificates);
            }
            if ((this.onDeleteCertificatesCompletedDelegate == null)) {
                this.onDeleteCertificatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteCertificatesCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteCertificatesDelegate, new object[] {
                        request}, this.onEndDeleteCertificatesDelegate, this.onDeleteCertificatesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The message types follow an operation-name-plus-Request and operation-name-plus-Response
        /// rule, so an operation whose name already ends in Request gets a doubled name such as
        /// GetPkcs10RequestRequest.
        /// </summary>
        public GetPkcs10RequestResponse GetPkcs10Request(GetPkcs10RequestRequest request) {
            return base.Channel.GetPkcs10Request(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPkcs10Request(GetPkcs10RequestRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPkcs10Request(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetPkcs10RequestResponse EndGetPkcs10Request(System.IAsyncResult result) {
            return base.Channel.EndGetPkcs10Request(result);
        }
        
        private System.IAsyncResult OnBeginGetPkcs10Request(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Index 0 is the only input position used, because every Async method here packs
            // exactly one request.
            GetPkcs10RequestRequest request = ((GetPkcs10RequestRequest)(inValues[0]));
            return this.BeginGetPkcs10Request(request, callback, asyncState);
        }
        
        private object[] OnEndGetPkcs10Request(System.IAsyncResult result) {
            GetPkcs10RequestResponse retVal = this.EndGetPkcs10Request(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetPkcs10RequestCompleted with typed arguments built from the posted state. If no
        /// handler is attached, the response is discarded.
        /// </summary>
        private void OnGetPkcs10RequestCompleted(object state) {
            if ((this.GetPkcs10RequestCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPkcs10RequestCompleted(this, new GetPkcs10RequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPkcs10RequestAsync(GetPkcs10RequestRequest request) {
            this.GetPkcs10RequestAsync(request, null);
        }
        
        /// <summary>
        /// The request array built below is the value that OnBeginGetPkcs10Request later unpacks.
        /// </summary>
        public void GetPkcs10RequestAsync(GetPkcs10RequestRequest request, object userState) {
            if ((this.onBeginGetPkcs10RequestDelegate == null)) {
                this.onBeginGetPkcs10RequestDelegate = new BeginOperationDelegate(this.OnBeginGetPkcs10Request);
            }
            if ((this.onEndGetPkcs10RequestDelegate == null)) {
                this.onEndGetPkcs10RequestDelegate = new EndOperationDelegate(this.OnEndGetPkcs10Request);
            }
            if ((this.onGetPkcs10RequestCompletedDelegate == null)) {
                this.onGetPkcs10RequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPkcs10RequestCompleted);
            }
            base.InvokeAsync(this.onBeginGetPkcs10RequestDelegate, new object[] {
                        request}, this.onEndGetPkcs10RequestDelegate, this.onGetPkcs10RequestCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Forwards the request in a single synchronous round trip and hands back the channel's
        /// response object.
        /// </summary>
        public LoadCertificatesResponse LoadCertificates(LoadCertificatesRequest request) {
            return base.Channel.LoadCertificates(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoadCertificates(LoadCertificatesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoadCertificates(request, callback, asyncState);
        }
        
        /// <summary>
        /// Calling this before the operation has finished blocks until it does, as is usual for End
        /// methods on channels.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LoadCertificatesResponse EndLoadCertificates(System.IAsyncResult result) {
            return base.Channel.EndLoadCertificates(result);
        }
        
        private System.IAsyncResult OnBeginLoadCertificates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            LoadCertificatesRequest request = ((LoadCertificatesRequest)(inValues[0]));
            return this.BeginLoadCertificates(request, callback, asyncState);
        }
        
        private object[] OnEndLoadCertificates(System.IAsyncResult result) {
            // Any exception thrown by EndLoadCertificates escapes this adapter for InvokeAsync to
            // capture, so this method never returns a partial array.
            LoadCertificatesResponse retVal = this.EndLoadCertificates(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoadCertificatesCompleted(object state) {
            if ((this.LoadCertificatesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LoadCertificatesCompleted(this, new LoadCertificatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoadCertificatesAsync(LoadCertificatesRequest request) {
            this.LoadCertificatesAsync(request, null);
        }
        
        /// <summary>
        /// Calling LoadCertificatesAsync again before an earlier call finishes starts a second,
        /// independent operation. Both report through the same LoadCertificatesCompleted event,
        /// separated only by their userState values.
        /// </summary>
        public void LoadCertificatesAsync(LoadCertificatesRequest request, object userState) {
            if ((this.onBeginLoadCertificatesDelegate == null)) {
                this.onBeginLoadCertificatesDelegate = new BeginOperationDelegate(this.OnBeginLoadCertificates);
            }
            if ((this.onEndLoadCertificatesDelegate == null)) {
                this.onEndLoadCertificatesDelegate = new EndOperationDelegate(this.OnEndLoadCertificates);
            }
            if ((this.onLoadCertificatesCompletedDelegate == null)) {
                this.onLoadCertificatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadCertificatesCompleted);
            }
            base.InvokeAsync(this.onBeginLoadCertificatesDelegate, new object[] {
                        request}, this.onEndLoadCertificatesDelegate, this.onLoadCertificatesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// The same forwarding pattern applies to the client-certificate-mode pair. Get and Set are
        /// separate round trips, so a value read here can be out of date by the time a later Set
        /// runs.
        /// </summary>
        public GetClientCertificateModeResponse GetClientCertificateMode(GetClientCertificateModeRequest request) {
            return base.Channel.GetClientCertificateMode(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetClientCertificateMode(GetClientCertificateModeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetClientCertificateMode(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetClientCertificateModeResponse EndGetClientCertificateMode(System.IAsyncResult result) {
            return base.Channel.EndGetClientCertificateMode(result);
        }
        
        /// <summary>
        /// Converts InvokeAsync's untyped call into the typed Begin method, which gives the event
        /// path the same entry into the channel as direct Begin/End callers.
        /// </summary>
        private System.IAsyncResult OnBeginGetClientCertificateMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetClientCertificateModeRequest request = ((GetClientCertificateModeRequest)(inValues[0]));
            return this.BeginGetClientCertificateMode(request, callback, asyncState);
        }
        
        private object[] OnEndGetClientCertificateMode(System.IAsyncResult result) {
            GetClientCertificateModeResponse retVal = this.EndGetClientCertificateMode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Handlers run wherever InvokeAsync posts this callback, not necessarily on the thread
        /// that started the call.
        /// </summary>
        private void OnGetClientCertificateModeCompleted(object state) {
            if ((this.GetClientCertificateModeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetClientCertificateModeCompleted(this, new GetClientCertificateModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetClientCertificateModeAsync(GetClientCertificateModeRequest request) {
            this.GetClientCertificateModeAsync(request, null);
        }
        
        /// <summary>
        /// The three cached delegates are tied to this operation's own Begin, End and Completed
        /// helpers. Reusing a field for another operation would route its response into the wrong
        /// event.
        /// </summary>
        public void GetClientCertificateModeAsync(GetClientCertificateModeRequest request, object userState) {
            if ((this.onBeginGetClientCertificateModeDelegate == null)) {
                this.onBeginGetClientCertificateModeDelegate = new BeginOperationDelegate(this.OnBeginGetClientCertificateMode);
            }
            if ((this.onEndGetClientCertificateModeDelegate == null)) {
                this.onEndGetClientCertificateModeDelegate = new EndOperationDelegate(this.OnEndGetClientCertificateMode);
            }
            if ((this.onGetClientCertificateModeCompletedDelegate == null)) {
                this.onGetClientCertificateModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetClientCertificateModeCompleted);
            }
            base.InvokeAsync(this.onBeginGetClientCertificateModeDelegate, new object[] {
                        request}, this.onEndGetClientCertificateModeDelegate, this.onGetClientCertificateModeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the new setting and waits for the device to confirm with a
        /// SetClientCertificateModeResponse.
        /// </summary>
        public SetClientCertificateModeResponse SetClientCertificateMode(SetClientCertificateModeRequest request) {
            return base.Channel.SetClientCertificateMode(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetClientCertificateMode(SetClientCertificateModeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetClientCertificateMode(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetClientCertificateModeResponse EndSetClientCertificateMode(System.IAsyncResult result) {
            return base.Channel.EndSetClientCertificateMode(result);
        }
        
        private System.IAsyncResult OnBeginSetClientCertificateMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The request is the same object the caller passed to SetClientCertificateModeAsync,
            // taken back out of the input array.
            SetClientCertificateModeRequest request = ((SetClientCertificateModeRequest)(inValues[0]));
            return this.BeginSetClientCertificateMode(request, callback, asyncState);
        }
        
        private object[] OnEndSetClientCertificateMode(System.IAsyncResult result) {
            SetClientCertificateModeResponse retVal = this.EndSetClientCertificateMode(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Copies e.UserState forward, so the value given to SetClientCertificateModeAsync reaches
        /// the handler even when the call failed.
        /// </summary>
        private void OnSetClientCertificateModeCompleted(object state) {
            if ((this.SetClientCertificateModeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetClientCertificateModeCompleted(this, new SetClientCertificateModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetClientCertificateModeAsync(SetClientCertificateModeRequest request) {
            this.SetClientCertificateModeAsync(request, null);
        }
        
        /// <summary>
        /// A null userState is allowed and is simply passed through to the event arguments.
        /// </summary>
        public void SetClientCertificateModeAsync(SetClientCertificateModeRequest request, object userState) {
            if ((this.onBeginSetClientCertificateModeDelegate == null)) {
                this.onBeginSetClientCertificateModeDelegate = new BeginOperationDelegate(this.OnBeginSetClientCertificateMode);
            }
            if ((this.onEndSetClientCertificateModeDelegate == null)) {
                this.onEndSetClientCertificateModeDelegate = new EndOperationDelegate(this.OnEndSetClientCertificateMode);
            }
            if ((this.onSetClientCertificateModeCompletedDelegate == null)) {
                this.onSetClientCertificateModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetClientCertificateModeCompleted);
            }
            base.InvokeAsync(this.onBeginSetClientCertificateModeDelegate, new object[] {
                        request}, this.onEndSetClientCertificateModeDelegate, this.onSetClientCertificateModeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Reads the relay output list in one blocking call. The response type carries whatever the
        /// channel deserialized.
        /// </summary>
        public GetRelayOutputsResponse GetRelayOutputs(GetRelayOutputsRequest request) {
            return base.Channel.GetRelayOutputs(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRelayOutputs(GetRelayOutputsRequest request, System.AsyncCallback callback, object asyncState) {
            // The channel performs the actual send and receive. This method only relays the
            // arguments and returns the channel's IAsyncResult.
            return base.Channel.BeginGetRelayOutputs(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetRelayOutputsResponse EndGetRelayOutputs(System.IAsyncResult result) {
            return base.Channel.EndGetRelayOutputs(result);
        }
        
        private System.IAsyncResult OnBeginGetRelayOutputs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetRelayOutputsRequest request = ((GetRelayOutputsRequest)(inValues[0]));
            return this.BeginGetRelayOutputs(request, callback, asyncState);
        }
        
        private object[] OnEndGetRelayOutputs(System.IAsyncResult result) {
            // The one response becomes element 0 of the Results array that
            // GetRelayOutputsCompleted handlers receive through their typed arguments.
            GetRelayOutputsResponse retVal = this.EndGetRelayOutputs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRelayOutputsCompleted(object state) {
            if ((this.GetRelayOutputsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRelayOutputsCompleted(this, new GetRelayOutputsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRelayOutputsAsync(GetRelayOutputsRequest request) {
            this.GetRelayOutputsAsync(request, null);
        }
        
        /// <summary>
        /// Worked trace: GetRelayOutputsAsync(req, "a") stores the three delegates if needed,
        /// passes {req} to InvokeAsync, and eventually raises GetRelayOutputsCompleted whose user
        /// state is "a" and whose results hold the single response.
        /// </summary>
        public void GetRelayOutputsAsync(GetRelayOutputsRequest request, object userState) {
            if ((this.onBeginGetRelayOutputsDelegate == null)) {
                this.onBeginGetRelayOutputsDelegate = new BeginOperationDelegate(this.OnBeginGetRelayOutputs);
            }
            if ((this.onEndGetRelayOutputsDelegate == null)) {
                this.onEndGetRelayOutputsDelegate = new EndOperationDelegate(this.OnEndGetRelayOutputs);
            }
            if ((this.onGetRelayOutputsCompletedDelegate == null)) {
                this.onGetRelayOutputsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRelayOutputsCompleted);
            }
            base.InvokeAsync(this.onBeginGetRelayOutputsDelegate, new object[] {
                        request}, this.onEndGetRelayOutputsDelegate, this.onGetRelayOutputsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Applies relay settings synchronously. A channel exception propagates, and nothing else
        /// is done here after it.
        /// </summary>
        public SetRelayOutputSettingsResponse SetRelayOutputSettings(SetRelayOutputSettingsRequest request) {
            return base.Channel.SetRelayOutputSettings(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRelayOutputSettings(SetRelayOutputSettingsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRelayOutputSettings(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetRelayOutputSettingsResponse EndSetRelayOutputSettings(System.IAsyncResult result) {
            return base.Channel.EndSetRelayOutputSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetRelayOutputSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // An input array without an element 0 would throw IndexOutOfRangeException, but
            // SetRelayOutputSettingsAsync always builds a one-element array.
            SetRelayOutputSettingsRequest request = ((SetRelayOutputSettingsRequest)(inValues[0]));
            return this.BeginSetRelayOutputSettings(request, callback, asyncState);
        }
        
        private object[] OnEndSetRelayOutputSettings(System.IAsyncResult result) {
            SetRelayOutputSettingsResponse retVal = this.EndSetRelayOutputSettings(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Checks for subscribers before casting the state, so with no handler attached the state
        /// is never inspected.
        /// </summary>
        private void OnSetRelayOutputSettingsCompleted(object state) {
            if ((this.SetRelayOutputSettingsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetRelayOutputSettingsCompleted(this, new SetRelayOutputSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetRelayOutputSettingsAsync(SetRelayOutputSettingsRequest request) {
            this.SetRelayOutputSettingsAsync(request, null);
        }
        
        /// <summary>
        /// The same lazy creation as the other Async methods applies. The fields stay set for the
        /// life of the client, so each delegate is allocated at most once per field under
        /// single-threaded use.
        /// </summary>
        public void SetRelayOutputSettingsAsync(SetRelayOutputSettingsRequest request, object userState) {
            if ((this.onBeginSetRelayOutputSettingsDelegate == null)) {
                this.onBeginSetRelayOutputSettingsDelegate = new BeginOperationDelegate(this.OnBeginSetRelayOutputSettings);
            }
            if ((this.onEndSetRelayOutputSettingsDelegate == null)) {
                this.onEndSetRelayOutputSettingsDelegate = new EndOperationDelegate(this.OnEndSetRelayOutputSettings);
            }
            if ((this.onSetRelayOutputSettingsCompletedDelegate == null)) {
                this.onSetRelayOutputSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRelayOutputSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetRelayOutputSettingsDelegate, new object[] {
                        request}, this.onEndSetRelayOutputSettingsDelegate, this.onSetRelayOutputSettingsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Changes a relay's state in one blocking round trip and returns the device's
        /// SetRelayOutputStateResponse.
        /// </summary>
        public SetRelayOutputStateResponse SetRelayOutputState(SetRelayOutputStateRequest request) {
            return base.Channel.SetRelayOutputState(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRelayOutputState(SetRelayOutputStateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRelayOutputState(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetRelayOutputStateResponse EndSetRelayOutputState(System.IAsyncResult result) {
            return base.Channel.EndSetRelayOutputState(result);
        }
        
        /// <summary>
        /// This is the entry point InvokeAsync uses when the event-based path starts a
        /// SetRelayOutputState call.
        /// </summary>
        private System.IAsyncResult OnBeginSetRelayOutputState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetRelayOutputStateRequest request = ((SetRelayOutputStateRequest)(inValues[0]));
            return this.BeginSetRelayOutputState(request, callback, asyncState);
        }
        
        /// <summary>
        /// The single response is packed so the completed event can carry it as its Results array.
        /// </summary>
        private object[] OnEndSetRelayOutputState(System.IAsyncResult result) {
            SetRelayOutputStateResponse retVal = this.EndSetRelayOutputState(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Builds SetRelayOutputStateCompletedEventArgs from the posted state and raises the event
        /// only when a handler is attached.
        /// </summary>
        private void OnSetRelayOutputStateCompleted(object state) {
            if ((this.SetRelayOutputStateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetRelayOutputStateCompleted(this, new SetRelayOutputStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null user state to the two-argument overload, so the completed event for this
        /// call reports null as its UserState.
        /// </summary>
        public void SetRelayOutputStateAsync(SetRelayOutputStateRequest request) {
            this.SetRelayOutputStateAsync(request, null);
        }
    }
}

#pragma warning restore 1591
