/*
 * Part of a WCF client proxy for a device service contract, built on ClientBase<Device>, where
 * operations are exposed three ways: a blocking call through base.Channel, a Begin/End pair in the
 * IAsyncResult pattern, and an event-based XxxAsync method. The event-based path runs through
 * ClientBase.InvokeAsync. The public Async method caches three delegates, OnBegin unpacks the
 * request from an object array and calls Begin, and OnEnd calls End and wraps the response in a
 * one-element array. OnCompleted then turns the posted InvokeAsyncCompletedEventArgs into typed
 * event args and raises the matching Completed event. The cached delegate fields and the base
 * class's channel are the state these calls share.
 */
namespace onvif10_device {
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        
        /// <summary>
        /// Each completion event has its own EventArgs type, so a handler attached to one
        /// operation's event receives only that operation's completions.
        /// </summary>
        public event System.EventHandler<GetCertificateInformationCompletedEventArgs> GetCertificateInformationCompleted;
        
        public event System.EventHandler<LoadCACertificatesCompletedEventArgs> LoadCACertificatesCompleted;
        
        public event System.EventHandler<CreateDot1XConfigurationCompletedEventArgs> CreateDot1XConfigurationCompleted;
        
        public event System.EventHandler<SetDot1XConfigurationCompletedEventArgs> SetDot1XConfigurationCompleted;
        
        public event System.EventHandler<GetDot1XConfigurationCompletedEventArgs> GetDot1XConfigurationCompleted;
        
        public event System.EventHandler<GetDot1XConfigurationsCompletedEventArgs> GetDot1XConfigurationsCompleted;
        
        public event System.EventHandler<DeleteDot1XConfigurationCompletedEventArgs> DeleteDot1XConfigurationCompleted;
        
        public event System.EventHandler<GetDot11CapabilitiesCompletedEventArgs> GetDot11CapabilitiesCompleted;
        
        public event System.EventHandler<GetDot11StatusCompletedEventArgs> GetDot11StatusCompleted;
        
        public event System.EventHandler<ScanAvailableDot11NetworksCompletedEventArgs> ScanAvailableDot11NetworksCompleted;

        public event System.EventHandler<GetSystemUrisCompletedEventArgs> GetSystemUrisCompleted;

        public event System.EventHandler<StartFirmwareUpgradeCompletedEventArgs> StartFirmwareUpgradeCompleted;

        public event System.EventHandler<StartSystemRestoreCompletedEventArgs> StartSystemRestoreCompleted;
        
		/// <summary>
		/// Blocking call: base.Channel hands back the proxy channel held by ClientBase, and this
		/// returns only when the reply arrives or the channel throws (for example on a fault or
		/// timeout), with the exception propagating to the caller.
		/// </summary>
		public GetServicesResponse GetServices(GetServicesRequest request) {
            return base.Channel.GetServices(request);
        }
        
        /// <summary>
        /// EditorBrowsable Advanced hides the Begin/End pair from default IntelliSense listings;
        /// the event-based GetServicesAsync is the path callers are steered toward.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServices(GetServicesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServices(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetServicesResponse EndGetServices(System.IAsyncResult result) {
            return base.Channel.EndGetServices(result);
        }
        
        /// <summary>
        /// Called by InvokeAsync with the array built in GetServicesAsync, so index 0 always holds
        /// the request; a value of another type would fail the cast with InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetServices(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetServicesRequest request = ((GetServicesRequest)(inValues[0]));
            return this.BeginGetServices(request, callback, asyncState);
        }
        
        /// <summary>
        /// The single-element array becomes InvokeAsyncCompletedEventArgs.Results, which
        /// OnGetServicesCompleted hands unchanged to GetServicesCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetServices(System.IAsyncResult result) {
            GetServicesResponse retVal = this.EndGetServices(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// InvokeAsync posts this callback with its InvokeAsyncCompletedEventArgs as state, so the
        /// cast is expected to hold. The null check means a call made with no subscriber finishes
        /// silently, and its result and any error are dropped.
        /// </summary>
        private void OnGetServicesCompleted(object state) {
            if ((this.GetServicesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // Error, Cancelled and UserState are forwarded as given, so a handler has to check
                // Error before it relies on the results.
                this.GetServicesCompleted(this, new GetServicesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so a handler cannot use UserState to tell concurrent calls
        /// apart.
        /// </summary>
        public void GetServicesAsync(GetServicesRequest request) {
            this.GetServicesAsync(request, null);
        }
        
        /// <summary>
        /// The three delegates are created on the first call and reused by every later call on this
        /// client, so repeated calls do not allocate new delegate objects. userState travels
        /// through InvokeAsync and comes back as e.UserState in the completion handler.
        /// </summary>
        public void GetServicesAsync(GetServicesRequest request, object userState) {
            if ((this.onBeginGetServicesDelegate == null)) {
                this.onBeginGetServicesDelegate = new BeginOperationDelegate(this.OnBeginGetServices);
            }
            if ((this.onEndGetServicesDelegate == null)) {
                this.onEndGetServicesDelegate = new EndOperationDelegate(this.OnEndGetServices);
            }
            if ((this.onGetServicesCompletedDelegate == null)) {
                this.onGetServicesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServicesCompleted);
            }
            base.InvokeAsync(this.onBeginGetServicesDelegate, new object[] {
                        request}, this.onEndGetServicesDelegate, this.onGetServicesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Same blocking pattern as GetServices: the call goes straight to the channel and waits
        /// for the reply.
        /// </summary>
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request) {
            return base.Channel.GetServiceCapabilities(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServiceCapabilities(GetServiceCapabilitiesRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the remote call and returns at once; callback runs when the reply arrives,
            // with asyncState available on the returned IAsyncResult.
            return base.Channel.BeginGetServiceCapabilities(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetServiceCapabilitiesResponse EndGetServiceCapabilities(System.IAsyncResult result) {
            return base.Channel.EndGetServiceCapabilities(result);
        }
        
        /// <summary>
        /// inValues comes from GetServiceCapabilitiesAsync, which always packs exactly one element:
        /// the request.
        /// </summary>
        private System.IAsyncResult OnBeginGetServiceCapabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetServiceCapabilitiesRequest request = ((GetServiceCapabilitiesRequest)(inValues[0]));
            return this.BeginGetServiceCapabilities(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wrapping the single response in an array matches the shape InvokeAsync expects from an
        /// EndOperationDelegate.
        /// </summary>
        private object[] OnEndGetServiceCapabilities(System.IAsyncResult result) {
            GetServiceCapabilitiesResponse retVal = this.EndGetServiceCapabilities(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetServiceCapabilitiesCompleted only when at least one handler is attached; the
        /// typed args are built from the posted state.
        /// </summary>
        private void OnGetServiceCapabilitiesCompleted(object state) {
            if ((this.GetServiceCapabilitiesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServiceCapabilitiesCompleted(this, new GetServiceCapabilitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServiceCapabilitiesAsync(GetServiceCapabilitiesRequest request) {
            this.GetServiceCapabilitiesAsync(request, null);
        }
        
        /// <summary>
        /// Delegates are created lazily and kept in fields, so only the first call on a client
        /// instance pays for their construction.
        /// </summary>
        public void GetServiceCapabilitiesAsync(GetServiceCapabilitiesRequest request, object userState) {
            if ((this.onBeginGetServiceCapabilitiesDelegate == null)) {
                this.onBeginGetServiceCapabilitiesDelegate = new BeginOperationDelegate(this.OnBeginGetServiceCapabilities);
            }
            if ((this.onEndGetServiceCapabilitiesDelegate == null)) {
                this.onEndGetServiceCapabilitiesDelegate = new EndOperationDelegate(this.OnEndGetServiceCapabilities);
            }
            if ((this.onGetServiceCapabilitiesCompletedDelegate == null)) {
                this.onGetServiceCapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceCapabilitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetServiceCapabilitiesDelegate, new object[] {
                        request}, this.onEndGetServiceCapabilitiesDelegate, this.onGetServiceCapabilitiesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks the calling thread until the device information reply arrives or an exception is
        /// thrown.
        /// </summary>
        public GetDeviceInformationResponse GetDeviceInformation(GetDeviceInformationRequest request) {
            return base.Channel.GetDeviceInformation(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDeviceInformation(GetDeviceInformationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceInformation(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetDeviceInformationResponse EndGetDeviceInformation(System.IAsyncResult result) {
            return base.Channel.EndGetDeviceInformation(result);
        }
        
        /// <summary>
        /// The request is the sole element placed in the array by GetDeviceInformationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetDeviceInformation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetDeviceInformationRequest request = ((GetDeviceInformationRequest)(inValues[0]));
            return this.BeginGetDeviceInformation(request, callback, asyncState);
        }
        
        /// <summary>
        /// retVal sits at index 0 of Results for the completed event args.
        /// </summary>
        private object[] OnEndGetDeviceInformation(System.IAsyncResult result) {
            GetDeviceInformationResponse retVal = this.EndGetDeviceInformation(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the base class's completion data into GetDeviceInformationCompletedEventArgs,
        /// passing Results, Error, Cancelled and UserState through in that order.
        /// </summary>
        private void OnGetDeviceInformationCompleted(object state) {
            if ((this.GetDeviceInformationCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDeviceInformationCompleted(this, new GetDeviceInformationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetDeviceInformationAsync(GetDeviceInformationRequest request) {
            this.GetDeviceInformationAsync(request, null);
        }
        
        /// <summary>
        /// Same lazy delegate caching as the other Async methods, then one InvokeAsync call with
        /// the request packed into a one-element array.
        /// </summary>
        public void GetDeviceInformationAsync(GetDeviceInformationRequest request, object userState) {
            if ((this.onBeginGetDeviceInformationDelegate == null)) {
                this.onBeginGetDeviceInformationDelegate = new BeginOperationDelegate(this.OnBeginGetDeviceInformation);
            }
            if ((this.onEndGetDeviceInformationDelegate == null)) {
                this.onEndGetDeviceInformationDelegate = new EndOperationDelegate(this.OnEndGetDeviceInformation);
            }
            if ((this.onGetDeviceInformationCompletedDelegate == null)) {
                this.onGetDeviceInformationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDeviceInformationCompleted);
            }
            base.InvokeAsync(this.onBeginGetDeviceInformationDelegate, new object[] {
                        request}, this.onEndGetDeviceInformationDelegate, this.onGetDeviceInformationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends the request synchronously and returns the device's response; the calling thread
        /// waits for the whole round trip.
        /// </summary>
        public SetSystemDateAndTimeResponse SetSystemDateAndTime(SetSystemDateAndTimeRequest request) {
            return base.Channel.SetSystemDateAndTime(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSystemDateAndTime(SetSystemDateAndTimeRequest request, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of the same call; pair with EndSetSystemDateAndTime to collect
            // the response or the error.
            return base.Channel.BeginSetSystemDateAndTime(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetSystemDateAndTimeResponse EndSetSystemDateAndTime(System.IAsyncResult result) {
            return base.Channel.EndSetSystemDateAndTime(result);
        }
        
        /// <summary>
        /// Unpacks the request placed at index 0 by SetSystemDateAndTimeAsync before handing it to
        /// BeginSetSystemDateAndTime.
        /// </summary>
        private System.IAsyncResult OnBeginSetSystemDateAndTime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetSystemDateAndTimeRequest request = ((SetSystemDateAndTimeRequest)(inValues[0]));
            return this.BeginSetSystemDateAndTime(request, callback, asyncState);
        }
        
        /// <summary>
        /// End blocks if the call has not finished yet; the response is boxed into a one-element
        /// array for InvokeAsync.
        /// </summary>
        private object[] OnEndSetSystemDateAndTime(System.IAsyncResult result) {
            SetSystemDateAndTimeResponse retVal = this.EndSetSystemDateAndTime(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Without a subscriber this does nothing, so callers of SetSystemDateAndTimeAsync learn of
        /// neither success nor failure.
        /// </summary>
        private void OnSetSystemDateAndTimeCompleted(object state) {
            if ((this.SetSystemDateAndTimeCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSystemDateAndTimeCompleted(this, new SetSystemDateAndTimeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSystemDateAndTimeAsync(SetSystemDateAndTimeRequest request) {
            this.SetSystemDateAndTimeAsync(request, null);
        }
        
        /// <summary>
        /// Reuses the cached delegates when they already exist, and passes userState through
        /// unchanged to the completion event.
        /// </summary>
        public void SetSystemDateAndTimeAsync(SetSystemDateAndTimeRequest request, object userState) {
            if ((this.onBeginSetSystemDateAndTimeDelegate == null)) {
                this.onBeginSetSystemDateAndTimeDelegate = new BeginOperationDelegate(this.OnBeginSetSystemDateAndTime);
            }
            if ((this.onEndSetSystemDateAndTimeDelegate == null)) {
                this.onEndSetSystemDateAndTimeDelegate = new EndOperationDelegate(this.OnEndSetSystemDateAndTime);
            }
            if ((this.onSetSystemDateAndTimeCompletedDelegate == null)) {
                this.onSetSystemDateAndTimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSystemDateAndTimeCompleted);
            }
            base.InvokeAsync(this.onBeginSetSystemDateAndTimeDelegate, new object[] {
                        request}, this.onEndSetSystemDateAndTimeDelegate, this.onSetSystemDateAndTimeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous request for the device's date and time; it returns the typed response or
        /// throws what the channel raises.
        /// </summary>
        public GetSystemDateAndTimeResponse GetSystemDateAndTime(GetSystemDateAndTimeRequest request) {
            return base.Channel.GetSystemDateAndTime(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemDateAndTime(GetSystemDateAndTimeRequest request, System.AsyncCallback callback, object asyncState) {
            // Returns an IAsyncResult that must later go to EndGetSystemDateAndTime on this
            // client.
            return base.Channel.BeginGetSystemDateAndTime(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetSystemDateAndTimeResponse EndGetSystemDateAndTime(System.IAsyncResult result) {
            // The response or the remote call's exception is produced here.
            return base.Channel.EndGetSystemDateAndTime(result);
        }
        
        /// <summary>
        /// Unpacks the request from index 0 of inValues and starts the call through
        /// BeginGetSystemDateAndTime, passing InvokeAsync's callback and state along.
        /// </summary>
        private System.IAsyncResult OnBeginGetSystemDateAndTime(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetSystemDateAndTimeRequest request = ((GetSystemDateAndTimeRequest)(inValues[0]));
            return this.BeginGetSystemDateAndTime(request, callback, asyncState);
        }
    }
}
