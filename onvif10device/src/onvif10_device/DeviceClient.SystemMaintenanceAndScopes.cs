/*
 * Exposes remote device operations (system date and time, factory default, firmware upgrade,
 * reboot, restore, backup, log, support information and the scope calls) in up to three forms: a
 * blocking call, a Begin/End pair, and an event-based Async call. The blocking and Begin/End
 * members pass straight through to base.Channel, the proxy that ClientBase keeps for the Device
 * contract. The event-based path goes through ClientBase.InvokeAsync. It first runs a private
 * OnBegin helper that unpacks the request from a one-element array. When the call finishes it runs
 * a private OnEnd helper that packs the response into a one-element array, then posts a private
 * OnCompleted helper that raises the public Completed event. The helper delegates for each
 * operation are built on first use and cached in instance fields. Warning 1591, about missing XML
 * documentation on visible members, is switched off here and switched back on after the namespace.
 */
#pragma warning disable 1591

namespace onvif10_device {
    
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        
        /// <summary>
        /// End callback that InvokeAsync calls once the channel's asynchronous GetSystemDateAndTime
        /// has finished. EndGetSystemDateAndTime either yields the response or throws the failure.
        /// InvokeAsync reports such an exception through the completed event's Error property
        /// instead of letting it reach the caller.
        /// </summary>
        private object[] OnEndGetSystemDateAndTime(System.IAsyncResult result) {
            GetSystemDateAndTimeResponse retVal = this.EndGetSystemDateAndTime(result);
            // The response goes into a one-element array because InvokeAsync carries results as
            // object[]. This array becomes e.Results, so {response} arrives at the event args with
            // Results[0] set to the response.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// This is the SendOrPostCallback that InvokeAsync posts through the AsyncOperation
        /// captured when GetSystemDateAndTimeAsync was called. Handlers therefore run on that
        /// caller's synchronization context, such as a UI thread, when one exists.
        /// </summary>
        private void OnGetSystemDateAndTimeCompleted(object state) {
            // With no subscriber the outcome is dropped, including any error, because nothing else
            // here reads it.
            if ((this.GetSystemDateAndTimeCompleted != null)) {
                // On this path state is the InvokeAsyncCompletedEventArgs that InvokeAsync builds,
                // which is why the direct cast is used.
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied into the operation-specific
                // args, with this client as sender. UserState is the object the caller passed to
                // the two-argument Async overload, so one handler can tell overlapping calls
                // apart.
                this.GetSystemDateAndTimeCompleted(this, new GetSystemDateAndTimeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers see null in e.UserState for calls started through
        /// this overload.
        /// </summary>
        public void GetSystemDateAndTimeAsync(GetSystemDateAndTimeRequest request) {
            this.GetSystemDateAndTimeAsync(request, null);
        }
        
        /// <summary>
        /// Returns as soon as the call is queued, and the result arrives only through
        /// GetSystemDateAndTimeCompleted. Callers must subscribe before the call finishes, or the
        /// outcome is lost.
        /// </summary>
        public void GetSystemDateAndTimeAsync(GetSystemDateAndTimeRequest request, object userState) {
            // Each of the three delegates is created only when its field is still null. Repeated
            // calls then reuse the same instances instead of allocating new ones.
            if ((this.onBeginGetSystemDateAndTimeDelegate == null)) {
                this.onBeginGetSystemDateAndTimeDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetSystemDateAndTime);
            }
            if ((this.onEndGetSystemDateAndTimeDelegate == null)) {
                this.onEndGetSystemDateAndTimeDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetSystemDateAndTime);
            }
            if ((this.onGetSystemDateAndTimeCompletedDelegate == null)) {
                this.onGetSystemDateAndTimeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemDateAndTimeCompleted);
            }
            // The request is wrapped in a one-element array, which OnBeginGetSystemDateAndTime
            // reads back at index 0. The begin, end and completion delegates are passed in the
            // order that InvokeAsync expects, together with the caller's userState.
            base.InvokeAsync(this.onBeginGetSystemDateAndTimeDelegate, new object[] {
                        request}, this.onEndGetSystemDateAndTimeDelegate, this.onGetSystemDateAndTimeCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking form: the calling thread waits on the channel for the response, and a failed
        /// call surfaces as an exception thrown from here rather than as event data.
        /// </summary>
        public SetSystemFactoryDefaultResponse SetSystemFactoryDefault(SetSystemFactoryDefaultRequest request) {
            return base.Channel.SetSystemFactoryDefault(request);
        }
        
        /// <summary>
        /// Advanced browsability hides this Begin/End pair from default IntelliSense listings.
        /// Callers who use it must pass the returned IAsyncResult to EndSetSystemFactoryDefault to
        /// get the response or the failure.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSystemFactoryDefault(SetSystemFactoryDefaultRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSystemFactoryDefault(request, callback, asyncState);
        }
        
        /// <summary>
        /// In the usual Begin/End pattern, this waits for the call started by
        /// BeginSetSystemFactoryDefault if it has not finished yet, then returns its response or
        /// throws its error.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetSystemFactoryDefaultResponse EndSetSystemFactoryDefault(System.IAsyncResult result) {
            return base.Channel.EndSetSystemFactoryDefault(result);
        }
        
        /// <summary>
        /// Begin callback for InvokeAsync. inValues is the array built in
        /// SetSystemFactoryDefaultAsync, so index 0 holds the request and the cast matches its
        /// type.
        /// </summary>
        private System.IAsyncResult OnBeginSetSystemFactoryDefault(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetSystemFactoryDefaultRequest request = ((SetSystemFactoryDefaultRequest)(inValues[0]));
            return this.BeginSetSystemFactoryDefault(request, callback, asyncState);
        }
        
        /// <summary>
        /// Runs on completion of the channel call and converts the typed response into the object[]
        /// form that InvokeAsync passes on as e.Results.
        /// </summary>
        private object[] OnEndSetSystemFactoryDefault(System.IAsyncResult result) {
            SetSystemFactoryDefaultResponse retVal = this.EndSetSystemFactoryDefault(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetSystemFactoryDefaultCompleted only when a handler is attached. A failure is
        /// visible solely through e.Error, so it is never thrown to the code that started the call.
        /// </summary>
        private void OnSetSystemFactoryDefaultCompleted(object state) {
            if ((this.SetSystemFactoryDefaultCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetSystemFactoryDefaultCompleted(this, new SetSystemFactoryDefaultCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null-userState convenience overload that forwards to the two-argument version.
        /// </summary>
        public void SetSystemFactoryDefaultAsync(SetSystemFactoryDefaultRequest request) {
            this.SetSystemFactoryDefaultAsync(request, null);
        }
        
        /// <summary>
        /// Fire-and-notify entry point: nothing is returned, and the response is delivered later
        /// through the SetSystemFactoryDefaultCompleted event.
        /// </summary>
        public void SetSystemFactoryDefaultAsync(SetSystemFactoryDefaultRequest request, object userState) {
            if ((this.onBeginSetSystemFactoryDefaultDelegate == null)) {
                this.onBeginSetSystemFactoryDefaultDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetSystemFactoryDefault);
            }
            if ((this.onEndSetSystemFactoryDefaultDelegate == null)) {
                this.onEndSetSystemFactoryDefaultDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetSystemFactoryDefault);
            }
            if ((this.onSetSystemFactoryDefaultCompletedDelegate == null)) {
                this.onSetSystemFactoryDefaultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSystemFactoryDefaultCompleted);
            }
            // InvokeAsync ties the three cached delegates to one call: it begins, ends, and then
            // posts the completion with userState attached.
            base.InvokeAsync(this.onBeginSetSystemFactoryDefaultDelegate, new object[] {
                        request}, this.onEndSetSystemFactoryDefaultDelegate, this.onSetSystemFactoryDefaultCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous pass-through to the channel that returns only when the response has arrived
        /// or the call has failed.
        /// </summary>
        public UpgradeSystemFirmwareResponse UpgradeSystemFirmware(UpgradeSystemFirmwareRequest request) {
            return base.Channel.UpgradeSystemFirmware(request);
        }
        
        /// <summary>
        /// Asynchronous start of UpgradeSystemFirmware. The callback and asyncState go to the
        /// channel unchanged, and the IAsyncResult must later be handed to
        /// EndUpgradeSystemFirmware.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpgradeSystemFirmware(UpgradeSystemFirmwareRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpgradeSystemFirmware(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public UpgradeSystemFirmwareResponse EndUpgradeSystemFirmware(System.IAsyncResult result) {
            return base.Channel.EndUpgradeSystemFirmware(result);
        }
        
        /// <summary>
        /// The request travels as the sole element of an object[] because BeginOperationDelegate
        /// takes untyped inputs. Casting it back restores the typed request for the channel.
        /// </summary>
        private System.IAsyncResult OnBeginUpgradeSystemFirmware(object[] inValues, System.AsyncCallback callback, object asyncState) {
            UpgradeSystemFirmwareRequest request = ((UpgradeSystemFirmwareRequest)(inValues[0]));
            return this.BeginUpgradeSystemFirmware(request, callback, asyncState);
        }
        
        /// <summary>
        /// Turns the typed response into a single-element result array, the only place the response
        /// is stored on this event-based path.
        /// </summary>
        private object[] OnEndUpgradeSystemFirmware(System.IAsyncResult result) {
            UpgradeSystemFirmwareResponse retVal = this.EndUpgradeSystemFirmware(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion handler posted by InvokeAsync. It does nothing if
        /// UpgradeSystemFirmwareCompleted has no subscribers.
        /// </summary>
        private void OnUpgradeSystemFirmwareCompleted(object state) {
            if ((this.UpgradeSystemFirmwareCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.UpgradeSystemFirmwareCompleted(this, new UpgradeSystemFirmwareCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Same as calling the two-argument overload with userState set to null.
        /// </summary>
        public void UpgradeSystemFirmwareAsync(UpgradeSystemFirmwareRequest request) {
            this.UpgradeSystemFirmwareAsync(request, null);
        }
        
        /// <summary>
        /// Example trace with userState "u1". InvokeAsync calls OnBeginUpgradeSystemFirmware with
        /// {request}, which unpacks index 0 and calls BeginUpgradeSystemFirmware. When the call
        /// finishes, OnEndUpgradeSystemFirmware returns {response}.
        /// OnUpgradeSystemFirmwareCompleted then raises the event with Results {response} and
        /// UserState "u1".
        /// </summary>
        public void UpgradeSystemFirmwareAsync(UpgradeSystemFirmwareRequest request, object userState) {
            // Lazy creation keeps each delegate field set after its first use, so later calls skip
            // these allocations.
            if ((this.onBeginUpgradeSystemFirmwareDelegate == null)) {
                this.onBeginUpgradeSystemFirmwareDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginUpgradeSystemFirmware);
            }
            if ((this.onEndUpgradeSystemFirmwareDelegate == null)) {
                this.onEndUpgradeSystemFirmwareDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndUpgradeSystemFirmware);
            }
            if ((this.onUpgradeSystemFirmwareCompletedDelegate == null)) {
                this.onUpgradeSystemFirmwareCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpgradeSystemFirmwareCompleted);
            }
            base.InvokeAsync(this.onBeginUpgradeSystemFirmwareDelegate, new object[] {
                        request}, this.onEndUpgradeSystemFirmwareDelegate, this.onUpgradeSystemFirmwareCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the channel returns the SystemReboot response. Errors from the remote
        /// service or the transport are thrown to the caller.
        /// </summary>
        public SystemRebootResponse SystemReboot(SystemRebootRequest request) {
            return base.Channel.SystemReboot(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSystemReboot(SystemRebootRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts SystemReboot on the channel without waiting. The callback fires when it
            // finishes, and EndSystemReboot must then be called with the same IAsyncResult.
            return base.Channel.BeginSystemReboot(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SystemRebootResponse EndSystemReboot(System.IAsyncResult result) {
            return base.Channel.EndSystemReboot(result);
        }
        
        /// <summary>
        /// Its signature matches ClientBase.BeginOperationDelegate, which lets InvokeAsync start
        /// the call without knowing the request type.
        /// </summary>
        private System.IAsyncResult OnBeginSystemReboot(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SystemRebootRequest request = ((SystemRebootRequest)(inValues[0]));
            return this.BeginSystemReboot(request, callback, asyncState);
        }
        
        /// <summary>
        /// Calls EndSystemReboot from inside the InvokeAsync machinery, so an exception here
        /// becomes e.Error for the SystemRebootCompleted handlers.
        /// </summary>
        private object[] OnEndSystemReboot(System.IAsyncResult result) {
            SystemRebootResponse retVal = this.EndSystemReboot(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted back to the caller's context after the call ends. Only subscribers attached at
        /// that moment are notified.
        /// </summary>
        private void OnSystemRebootCompleted(object state) {
            if ((this.SystemRebootCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SystemRebootCompleted(this, new SystemRebootCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState, so SystemRebootCompleted handlers receive a null e.UserState.
        /// </summary>
        public void SystemRebootAsync(SystemRebootRequest request) {
            this.SystemRebootAsync(request, null);
        }
        
        public void SystemRebootAsync(SystemRebootRequest request, object userState) {
            if ((this.onBeginSystemRebootDelegate == null)) {
                this.onBeginSystemRebootDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSystemReboot);
            }
            if ((this.onEndSystemRebootDelegate == null)) {
                this.onEndSystemRebootDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSystemReboot);
            }
            if ((this.onSystemRebootCompletedDelegate == null)) {
                this.onSystemRebootCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSystemRebootCompleted);
            }
            // Supplies the single-request array and the cached begin, end and completion
            // delegates, so the call's outcome flows back through OnSystemRebootCompleted.
            base.InvokeAsync(this.onBeginSystemRebootDelegate, new object[] {
                        request}, this.onEndSystemRebootDelegate, this.onSystemRebootCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Direct relay to base.Channel with no local processing of the request or the response.
        /// </summary>
        public RestoreSystemResponse RestoreSystem(RestoreSystemRequest request) {
            return base.Channel.RestoreSystem(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRestoreSystem(RestoreSystemRequest request, System.AsyncCallback callback, object asyncState) {
            // Asynchronous start of RestoreSystem on the channel. The returned IAsyncResult
            // identifies this call for EndRestoreSystem.
            return base.Channel.BeginRestoreSystem(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RestoreSystemResponse EndRestoreSystem(System.IAsyncResult result) {
            return base.Channel.EndRestoreSystem(result);
        }
        
        /// <summary>
        /// inValues always has length 1 on this path, because RestoreSystemAsync builds it with
        /// exactly one element.
        /// </summary>
        private System.IAsyncResult OnBeginRestoreSystem(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RestoreSystemRequest request = ((RestoreSystemRequest)(inValues[0]));
            return this.BeginRestoreSystem(request, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the channel call and places the response in a one-element array, which later
        /// appears as e.Results in RestoreSystemCompleted.
        /// </summary>
        private object[] OnEndRestoreSystem(System.IAsyncResult result) {
            RestoreSystemResponse retVal = this.EndRestoreSystem(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Converts the generic InvokeAsyncCompletedEventArgs into RestoreSystemCompletedEventArgs
        /// before raising the event, but only when a handler exists.
        /// </summary>
        private void OnRestoreSystemCompleted(object state) {
            if ((this.RestoreSystemCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.RestoreSystemCompleted(this, new RestoreSystemCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload for callers that do not need to correlate results, so userState is null.
        /// </summary>
        public void RestoreSystemAsync(RestoreSystemRequest request) {
            this.RestoreSystemAsync(request, null);
        }
        
        public void RestoreSystemAsync(RestoreSystemRequest request, object userState) {
            // The delegate fields start null and are filled here on the first RestoreSystemAsync
            // call, then reused on every later one.
            if ((this.onBeginRestoreSystemDelegate == null)) {
                this.onBeginRestoreSystemDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginRestoreSystem);
            }
            if ((this.onEndRestoreSystemDelegate == null)) {
                this.onEndRestoreSystemDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndRestoreSystem);
            }
            if ((this.onRestoreSystemCompletedDelegate == null)) {
                this.onRestoreSystemCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreSystemCompleted);
            }
            // Hands the request and the cached callbacks to ClientBase, which drives begin, end
            // and completion for this call.
            base.InvokeAsync(this.onBeginRestoreSystemDelegate, new object[] {
                        request}, this.onEndRestoreSystemDelegate, this.onRestoreSystemCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Waits for the GetSystemBackup response on the calling thread, returning the channel's
        /// typed result unchanged.
        /// </summary>
        public GetSystemBackupResponse GetSystemBackup(GetSystemBackupRequest request) {
            return base.Channel.GetSystemBackup(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemBackup(GetSystemBackupRequest request, System.AsyncCallback callback, object asyncState) {
            // Begin half of the asynchronous pair. The response is retrieved by
            // EndGetSystemBackup.
            return base.Channel.BeginGetSystemBackup(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetSystemBackupResponse EndGetSystemBackup(System.IAsyncResult result) {
            return base.Channel.EndGetSystemBackup(result);
        }
        
        /// <summary>
        /// Recovers the typed GetSystemBackupRequest from the untyped input array and starts the
        /// channel call with the callback InvokeAsync provides.
        /// </summary>
        private System.IAsyncResult OnBeginGetSystemBackup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetSystemBackupRequest request = ((GetSystemBackupRequest)(inValues[0]));
            return this.BeginGetSystemBackup(request, callback, asyncState);
        }
        
        /// <summary>
        /// Result-packing step: whatever EndGetSystemBackup returns becomes the single element of
        /// the results array.
        /// </summary>
        private object[] OnEndGetSystemBackup(System.IAsyncResult result) {
            GetSystemBackupResponse retVal = this.EndGetSystemBackup(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSystemBackupCompleted(object state) {
            // This null check is what makes subscription optional. Without handlers, the
            // completion does nothing.
            if ((this.GetSystemBackupCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemBackupCompleted(this, new GetSystemBackupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Calls the full overload with a null userState.
        /// </summary>
        public void GetSystemBackupAsync(GetSystemBackupRequest request) {
            this.GetSystemBackupAsync(request, null);
        }
        
        /// <summary>
        /// Results come back only through GetSystemBackupCompleted. This method itself returns void
        /// and throws no service errors.
        /// </summary>
        public void GetSystemBackupAsync(GetSystemBackupRequest request, object userState) {
            if ((this.onBeginGetSystemBackupDelegate == null)) {
                this.onBeginGetSystemBackupDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetSystemBackup);
            }
            if ((this.onEndGetSystemBackupDelegate == null)) {
                this.onEndGetSystemBackupDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetSystemBackup);
            }
            if ((this.onGetSystemBackupCompletedDelegate == null)) {
                this.onGetSystemBackupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemBackupCompleted);
            }
            base.InvokeAsync(this.onBeginGetSystemBackupDelegate, new object[] {
                        request}, this.onEndGetSystemBackupDelegate, this.onGetSystemBackupCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous GetSystemLog that relays the request to the channel and returns its
        /// response.
        /// </summary>
        public GetSystemLogResponse GetSystemLog(GetSystemLogRequest request) {
            return base.Channel.GetSystemLog(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemLog(GetSystemLogRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts GetSystemLog asynchronously. The callback and state are forwarded untouched
            // to the channel.
            return base.Channel.BeginGetSystemLog(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetSystemLogResponse EndGetSystemLog(System.IAsyncResult result) {
            return base.Channel.EndGetSystemLog(result);
        }
        
        /// <summary>
        /// Index 0 is the only slot filled by GetSystemLogAsync, so reading it retrieves the
        /// caller's request.
        /// </summary>
        private System.IAsyncResult OnBeginGetSystemLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetSystemLogRequest request = ((GetSystemLogRequest)(inValues[0]));
            return this.BeginGetSystemLog(request, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the response through EndGetSystemLog and exposes it as a single-element result
        /// array.
        /// </summary>
        private object[] OnEndGetSystemLog(System.IAsyncResult result) {
            GetSystemLogResponse retVal = this.EndGetSystemLog(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs through the SendOrPostCallback cached by GetSystemLogAsync. It raises
        /// GetSystemLogCompleted with the copied outcome fields if anyone listens.
        /// </summary>
        private void OnGetSystemLogCompleted(object state) {
            if ((this.GetSystemLogCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemLogCompleted(this, new GetSystemLogCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null-userState shortcut for the event-based GetSystemLog call.
        /// </summary>
        public void GetSystemLogAsync(GetSystemLogRequest request) {
            this.GetSystemLogAsync(request, null);
        }
        
        public void GetSystemLogAsync(GetSystemLogRequest request, object userState) {
            // Caching the delegates means every GetSystemLogAsync call after the first passes the
            // same delegate objects to InvokeAsync.
            if ((this.onBeginGetSystemLogDelegate == null)) {
                this.onBeginGetSystemLogDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetSystemLog);
            }
            if ((this.onEndGetSystemLogDelegate == null)) {
                this.onEndGetSystemLogDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetSystemLog);
            }
            if ((this.onGetSystemLogCompletedDelegate == null)) {
                this.onGetSystemLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemLogCompleted);
            }
            base.InvokeAsync(this.onBeginGetSystemLogDelegate, new object[] {
                        request}, this.onEndGetSystemLogDelegate, this.onGetSystemLogCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking GetSystemSupportInformation that returns the channel's response once it
        /// arrives.
        /// </summary>
        public GetSystemSupportInformationResponse GetSystemSupportInformation(GetSystemSupportInformationRequest request) {
            return base.Channel.GetSystemSupportInformation(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemSupportInformation(GetSystemSupportInformationRequest request, System.AsyncCallback callback, object asyncState) {
            // Asynchronous GetSystemSupportInformation start. The IAsyncResult it returns must be
            // passed to EndGetSystemSupportInformation.
            return base.Channel.BeginGetSystemSupportInformation(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetSystemSupportInformationResponse EndGetSystemSupportInformation(System.IAsyncResult result) {
            return base.Channel.EndGetSystemSupportInformation(result);
        }
        
        /// <summary>
        /// Begin step for InvokeAsync, which unpacks the typed request stored at index 0 by
        /// GetSystemSupportInformationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetSystemSupportInformation(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetSystemSupportInformationRequest request = ((GetSystemSupportInformationRequest)(inValues[0]));
            return this.BeginGetSystemSupportInformation(request, callback, asyncState);
        }
        
        private object[] OnEndGetSystemSupportInformation(System.IAsyncResult result) {
            // Any failure of the remote call is raised by this End call and becomes e.Error in the
            // completed event.
            GetSystemSupportInformationResponse retVal = this.EndGetSystemSupportInformation(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSystemSupportInformationCompleted(object state) {
            if ((this.GetSystemSupportInformationCompleted != null)) {
                // The cast relies on InvokeAsync supplying InvokeAsyncCompletedEventArgs as the
                // posted state.
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemSupportInformationCompleted(this, new GetSystemSupportInformationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the event-based call without a userState.
        /// </summary>
        public void GetSystemSupportInformationAsync(GetSystemSupportInformationRequest request) {
            this.GetSystemSupportInformationAsync(request, null);
        }
        
        /// <summary>
        /// Queues GetSystemSupportInformation through ClientBase and returns at once. Subscribe to
        /// GetSystemSupportInformationCompleted first to receive the outcome.
        /// </summary>
        public void GetSystemSupportInformationAsync(GetSystemSupportInformationRequest request, object userState) {
            if ((this.onBeginGetSystemSupportInformationDelegate == null)) {
                this.onBeginGetSystemSupportInformationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetSystemSupportInformation);
            }
            if ((this.onEndGetSystemSupportInformationDelegate == null)) {
                this.onEndGetSystemSupportInformationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetSystemSupportInformation);
            }
            if ((this.onGetSystemSupportInformationCompletedDelegate == null)) {
                this.onGetSystemSupportInformationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemSupportInformationCompleted);
            }
            base.InvokeAsync(this.onBeginGetSystemSupportInformationDelegate, new object[] {
                        request}, this.onEndGetSystemSupportInformationDelegate, this.onGetSystemSupportInformationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Synchronous GetScopes that blocks until the channel returns a GetScopesResponse or
        /// throws.
        /// </summary>
        public GetScopesResponse GetScopes(GetScopesRequest request) {
            return base.Channel.GetScopes(request);
        }
        
        /// <summary>
        /// Advanced-only asynchronous entry. It pairs with EndGetScopes, which must receive this
        /// same IAsyncResult.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetScopes(GetScopesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetScopes(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetScopesResponse EndGetScopes(System.IAsyncResult result) {
            return base.Channel.EndGetScopes(result);
        }
        
        /// <summary>
        /// Casts the first input back to GetScopesRequest. A different type in that slot would fail
        /// here, and only GetScopesAsync fills it.
        /// </summary>
        private System.IAsyncResult OnBeginGetScopes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetScopesRequest request = ((GetScopesRequest)(inValues[0]));
            return this.BeginGetScopes(request, callback, asyncState);
        }
        
        /// <summary>
        /// The single-element array returned here is what GetScopesCompletedEventArgs is
        /// constructed from as Results.
        /// </summary>
        private object[] OnEndGetScopes(System.IAsyncResult result) {
            GetScopesResponse retVal = this.EndGetScopes(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetScopesCompleted(object state) {
            // Retrieves the generic completion data that ClientBase produced for this GetScopes
            // call.
            if ((this.GetScopesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetScopesCompleted(this, new GetScopesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with userState null.
        /// </summary>
        public void GetScopesAsync(GetScopesRequest request) {
            this.GetScopesAsync(request, null);
        }
        
        /// <summary>
        /// Example: GetScopesAsync(req, "a") followed by GetScopesAsync(req2, "b") start two
        /// independent calls. Each completion carries its own UserState, "a" or "b", in
        /// GetScopesCompleted.
        /// </summary>
        public void GetScopesAsync(GetScopesRequest request, object userState) {
            if ((this.onBeginGetScopesDelegate == null)) {
                this.onBeginGetScopesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetScopes);
            }
            if ((this.onEndGetScopesDelegate == null)) {
                this.onEndGetScopesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetScopes);
            }
            if ((this.onGetScopesCompletedDelegate == null)) {
                this.onGetScopesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetScopesCompleted);
            }
            base.InvokeAsync(this.onBeginGetScopesDelegate, new object[] {
                        request}, this.onEndGetScopesDelegate, this.onGetScopesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking SetScopes pass-through that returns once the channel delivers the response.
        /// </summary>
        public SetScopesResponse SetScopes(SetScopesRequest request) {
            return base.Channel.SetScopes(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetScopes(SetScopesRequest request, System.AsyncCallback callback, object asyncState) {
            // Begins SetScopes on the channel. The response is read back with EndSetScopes.
            return base.Channel.BeginSetScopes(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetScopesResponse EndSetScopes(System.IAsyncResult result) {
            return base.Channel.EndSetScopes(result);
        }
        
        private System.IAsyncResult OnBeginSetScopes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The request arrives boxed in inValues at index 0, placed there by SetScopesAsync.
            SetScopesRequest request = ((SetScopesRequest)(inValues[0]));
            return this.BeginSetScopes(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the SetScopes response for InvokeAsync. The array length of one matches the single
        /// response value.
        /// </summary>
        private object[] OnEndSetScopes(System.IAsyncResult result) {
            SetScopesResponse retVal = this.EndSetScopes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetScopesCompleted on the caller's captured context, or does nothing if no
        /// handler is attached.
        /// </summary>
        private void OnSetScopesCompleted(object state) {
            if ((this.SetScopesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetScopesCompleted(this, new SetScopesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload in which userState defaults to null.
        /// </summary>
        public void SetScopesAsync(SetScopesRequest request) {
            this.SetScopesAsync(request, null);
        }
        
        public void SetScopesAsync(SetScopesRequest request, object userState) {
            // Each delegate field is set only once, the first time SetScopesAsync runs on this
            // client instance.
            if ((this.onBeginSetScopesDelegate == null)) {
                this.onBeginSetScopesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetScopes);
            }
            if ((this.onEndSetScopesDelegate == null)) {
                this.onEndSetScopesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetScopes);
            }
            if ((this.onSetScopesCompletedDelegate == null)) {
                this.onSetScopesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetScopesCompleted);
            }
            base.InvokeAsync(this.onBeginSetScopesDelegate, new object[] {
                        request}, this.onEndSetScopesDelegate, this.onSetScopesCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking AddScopes that sends the request over the channel and returns the response.
        /// </summary>
        public AddScopesResponse AddScopes(AddScopesRequest request) {
            return base.Channel.AddScopes(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddScopes(AddScopesRequest request, System.AsyncCallback callback, object asyncState) {
            // Asynchronous AddScopes start. The callback runs when the channel call finishes.
            return base.Channel.BeginAddScopes(request, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the asynchronous AddScopes, returning the response or throwing the error of
        /// the call begun by BeginAddScopes.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public AddScopesResponse EndAddScopes(System.IAsyncResult result) {
            return base.Channel.EndAddScopes(result);
        }
        
        /// <summary>
        /// Unpacks the typed AddScopesRequest from the one-element input array that InvokeAsync
        /// supplies.
        /// </summary>
        private System.IAsyncResult OnBeginAddScopes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddScopesRequest request = ((AddScopesRequest)(inValues[0]));
            return this.BeginAddScopes(request, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the AddScopes response into the results array, which is carried on to
        /// AddScopesCompleted.
        /// </summary>
        private object[] OnEndAddScopes(System.IAsyncResult result) {
            AddScopesResponse retVal = this.EndAddScopes(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion step that raises AddScopesCompleted with the results, error, cancellation
        /// flag and user state, if a handler is attached.
        /// </summary>
        private void OnAddScopesCompleted(object state) {
            if ((this.AddScopesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.AddScopesCompleted(this, new AddScopesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the event-based AddScopes with a null userState, so its completion arrives with
        /// e.UserState null.
        /// </summary>
        public void AddScopesAsync(AddScopesRequest request) {
            this.AddScopesAsync(request, null);
        }
    }
}
#pragma warning restore 1591
