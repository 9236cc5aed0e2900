/*
 * Client-side wrappers that forward media configuration queries to the service channel held by
 * ClientBase, each exposed in three forms: a blocking call, a Begin/End pair and an event-based
 * Async method. On the event-based path, the public Async method lazily creates three delegates
 * and hands them to ClientBase.InvokeAsync. InvokeAsync then runs the OnBegin adapter, which calls
 * Begin on the channel. When the call finishes it runs the OnEnd adapter, which wraps the response
 * in a one-element array. Finally it posts the OnCompleted method to the caller's synchronization
 * context, where the typed completed handler is raised. Each operation has its own cached delegate
 * fields and handler field, and no order is required between different operations.
 */
namespace onvif10_media {
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {

        /// <summary>
        /// Starts the request on the channel and returns without waiting. The returned IAsyncResult
        /// is the only token accepted by EndGetVideoSourceConfigurations. The callback fires once
        /// the channel finishes, and asyncState comes back as that result's AsyncState.
        /// </summary>
        public System.IAsyncResult BeginGetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSourceConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Must receive the IAsyncResult produced by the matching Begin call. If the operation is
        /// still running, this waits for it. A fault or communication error raised during the call
        /// surfaces here as an exception rather than in Begin.
        /// </summary>
        public GetVideoSourceConfigurationsResponse EndGetVideoSourceConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSourceConfigurations(result);
        }

        /// <summary>
        /// Matches the BeginOperationDelegate shape that InvokeAsync expects. inValues is the array
        /// built in GetVideoSourceConfigurationsAsync, so index 0 holds the request. Any other
        /// element type would throw InvalidCastException here.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoSourceConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetVideoSourceConfigurationsRequest request = ((GetVideoSourceConfigurationsRequest)(inValues[0]));
            return this.BeginGetVideoSourceConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Matches EndOperationDelegate. InvokeAsync stores the returned array as the completed
        /// event's Results, so the response is always at index 0. If the End call throws, no array
        /// is returned, and InvokeAsync reports the exception through Error instead.
        /// </summary>
        private object[] OnEndGetVideoSourceConfigurations(System.IAsyncResult result) {
            GetVideoSourceConfigurationsResponse retVal = this.EndGetVideoSourceConfigurations(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Runs on the synchronization context that was current when InvokeAsync was called, for
        /// example the UI thread in a desktop app, or a thread-pool thread when none is set. With
        /// no handler attached, the outcome, including any error, is discarded.
        /// </summary>
        private void OnGetVideoSourceConfigurationsCompleted(object state) {
            if ((this.getVideoSourceConfigurationsCompletedHandler != null)) {
                // ClientBase always passes its own InvokeAsyncCompletedEventArgs as the state for
                // this callback, so the cast holds.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // The typed args copy Results, Error, Cancelled and UserState unchanged. After a
                // failure, Error is set and there is no response array, so consumers should
                // inspect Error before reading the result.
                this.getVideoSourceConfigurationsCompletedHandler(this, new GetVideoSourceConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState. When several calls of this operation overlap, their completions
        /// then cannot be told apart through UserState.
        /// </summary>
        public void GetVideoSourceConfigurationsAsync(GetVideoSourceConfigurationsRequest request) {
            this.GetVideoSourceConfigurationsAsync(request, null);
        }

        /// <summary>
        /// Returns as soon as the call is queued, and the response arrives only through the
        /// completed handler. The three delegates are built on the first call and stored in fields,
        /// so later calls on this client reuse the same instances.
        /// </summary>
        public void GetVideoSourceConfigurationsAsync(GetVideoSourceConfigurationsRequest request, object userState) {
            if ((this.onBeginGetVideoSourceConfigurationsDelegate == null)) {
                this.onBeginGetVideoSourceConfigurationsDelegate = new BeginOperationDelegate(this.OnBeginGetVideoSourceConfigurations);
            }
            if ((this.onEndGetVideoSourceConfigurationsDelegate == null)) {
                this.onEndGetVideoSourceConfigurationsDelegate = new EndOperationDelegate(this.OnEndGetVideoSourceConfigurations);
            }
            if ((this.onGetVideoSourceConfigurationsCompletedDelegate == null)) {
                this.onGetVideoSourceConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourceConfigurationsCompleted);
            }
            // The request goes in a new one-element array because the OnBegin adapter reads
            // inValues[0]. userState travels unchanged to the completed event. For example, calls
            // tagged "a" and "b" each complete with their own tag.
            base.InvokeAsync(this.onBeginGetVideoSourceConfigurationsDelegate, new object[] {
                        request}, this.onEndGetVideoSourceConfigurationsDelegate, this.onGetVideoSourceConfigurationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocks the calling thread until the reply arrives or the channel gives up. Any exception
        /// from the channel propagates straight to the caller.
        /// </summary>
        public GetVideoEncoderConfigurationsResponse GetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetVideoEncoderConfigurations(request);
        }

        /// <summary>
        /// Non-blocking counterpart of GetVideoEncoderConfigurations. Pair every call with exactly
        /// one EndGetVideoEncoderConfigurations using the returned IAsyncResult, so that the result
        /// or error of the operation is collected.
        /// </summary>
        public System.IAsyncResult BeginGetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoEncoderConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Returns the typed response, or rethrows what went wrong during the call. Called either
        /// by user code or by OnEndGetVideoEncoderConfigurations on the event-based path.
        /// </summary>
        public GetVideoEncoderConfigurationsResponse EndGetVideoEncoderConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetVideoEncoderConfigurations(result);
        }

        /// <summary>
        /// Bridges the untyped InvokeAsync argument array back to the typed request. The element at
        /// index 0 was placed there by GetVideoEncoderConfigurationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoEncoderConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetVideoEncoderConfigurationsRequest request = ((GetVideoEncoderConfigurationsRequest)(inValues[0]));
            return this.BeginGetVideoEncoderConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Packs the response as the single element of the results array, which is then handed to
        /// GetVideoEncoderConfigurationsCompletedEventArgs.
        /// </summary>
        private object[] OnEndGetVideoEncoderConfigurations(System.IAsyncResult result) {
            GetVideoEncoderConfigurationsResponse retVal = this.EndGetVideoEncoderConfigurations(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raised after the channel call ends, whether it succeeded, failed or was cancelled. The
        /// handler field is read once here, so attaching it after the call starts still receives
        /// this completion.
        /// </summary>
        private void OnGetVideoEncoderConfigurationsCompleted(object state) {
            if ((this.getVideoEncoderConfigurationsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getVideoEncoderConfigurationsCompletedHandler(this, new GetVideoEncoderConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Shorthand that forwards with a null userState.
        /// </summary>
        public void GetVideoEncoderConfigurationsAsync(GetVideoEncoderConfigurationsRequest request) {
            this.GetVideoEncoderConfigurationsAsync(request, null);
        }

        /// <summary>
        /// Delegate fields are filled only while null, so the first call pays the allocation and
        /// later calls reuse the cached delegates.
        /// </summary>
        public void GetVideoEncoderConfigurationsAsync(GetVideoEncoderConfigurationsRequest request, object userState) {
            if ((this.onBeginGetVideoEncoderConfigurationsDelegate == null)) {
                this.onBeginGetVideoEncoderConfigurationsDelegate = new BeginOperationDelegate(this.OnBeginGetVideoEncoderConfigurations);
            }
            if ((this.onEndGetVideoEncoderConfigurationsDelegate == null)) {
                this.onEndGetVideoEncoderConfigurationsDelegate = new EndOperationDelegate(this.OnEndGetVideoEncoderConfigurations);
            }
            if ((this.onGetVideoEncoderConfigurationsCompletedDelegate == null)) {
                this.onGetVideoEncoderConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoEncoderConfigurationsCompleted);
            }
            // Hands InvokeAsync the begin adapter, the request array, the end adapter and the
            // completion callback, in the order its signature requires.
            base.InvokeAsync(this.onBeginGetVideoEncoderConfigurationsDelegate, new object[] {
                        request}, this.onEndGetVideoEncoderConfigurationsDelegate, this.onGetVideoEncoderConfigurationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Synchronous form. The calling thread waits for the reply to the audio source
        /// configuration request.
        /// </summary>
        public GetAudioSourceConfigurationsResponse GetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest request) {
            return base.Channel.GetAudioSourceConfigurations(request);
        }

        /// <summary>
        /// Begins the same operation asynchronously through the channel. callback and asyncState
        /// are passed through untouched.
        /// </summary>
        public System.IAsyncResult BeginGetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioSourceConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Completes the call started by BeginGetAudioSourceConfigurations and yields its response,
        /// or throws the error the call produced.
        /// </summary>
        public GetAudioSourceConfigurationsResponse EndGetAudioSourceConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSourceConfigurations(result);
        }

        /// <summary>
        /// InvokeAsync calls this with the object array it was given. The cast recovers the typed
        /// request from slot 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioSourceConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioSourceConfigurationsRequest request = ((GetAudioSourceConfigurationsRequest)(inValues[0]));
            return this.BeginGetAudioSourceConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// The single-element array becomes Results on the completed event, so the response sits at
        /// Results[0].
        /// </summary>
        private object[] OnEndGetAudioSourceConfigurations(System.IAsyncResult result) {
            GetAudioSourceConfigurationsResponse retVal = this.EndGetAudioSourceConfigurations(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Posted back through the captured synchronization context. Nothing is raised when no
        /// handler is attached.
        /// </summary>
        private void OnGetAudioSourceConfigurationsCompleted(object state) {
            if ((this.getAudioSourceConfigurationsCompletedHandler != null)) {
                // The cast is valid because this method is only registered as the completion
                // callback for InvokeAsync.
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getAudioSourceConfigurationsCompletedHandler(this, new GetAudioSourceConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Uses null as the user state.
        /// </summary>
        public void GetAudioSourceConfigurationsAsync(GetAudioSourceConfigurationsRequest request) {
            this.GetAudioSourceConfigurationsAsync(request, null);
        }

        /// <summary>
        /// Example: calling this twice with userState "x" and then "y" produces two completions,
        /// each carrying its own tag in UserState. Overlapping calls can be matched that way.
        /// </summary>
        public void GetAudioSourceConfigurationsAsync(GetAudioSourceConfigurationsRequest request, object userState) {
            if ((this.onBeginGetAudioSourceConfigurationsDelegate == null)) {
                this.onBeginGetAudioSourceConfigurationsDelegate = new BeginOperationDelegate(this.OnBeginGetAudioSourceConfigurations);
            }
            if ((this.onEndGetAudioSourceConfigurationsDelegate == null)) {
                this.onEndGetAudioSourceConfigurationsDelegate = new EndOperationDelegate(this.OnEndGetAudioSourceConfigurations);
            }
            if ((this.onGetAudioSourceConfigurationsCompletedDelegate == null)) {
                this.onGetAudioSourceConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourceConfigurationsCompleted);
            }
            // The request is wrapped in an array because InvokeAsync accepts untyped inputs, and
            // OnBeginGetAudioSourceConfigurations unwraps slot 0.
            base.InvokeAsync(this.onBeginGetAudioSourceConfigurationsDelegate, new object[] {
                        request}, this.onEndGetAudioSourceConfigurationsDelegate, this.onGetAudioSourceConfigurationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call to the channel. Errors raised during the call propagate to the caller.
        /// </summary>
        public GetAudioEncoderConfigurationsResponse GetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetAudioEncoderConfigurations(request);
        }

        /// <summary>
        /// Returns at once with a token for EndGetAudioEncoderConfigurations. The callback is
        /// invoked when the operation completes.
        /// </summary>
        public System.IAsyncResult BeginGetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioEncoderConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Collects the response for a call begun with BeginGetAudioEncoderConfigurations. If the
        /// call failed, the exception is thrown here.
        /// </summary>
        public GetAudioEncoderConfigurationsResponse EndGetAudioEncoderConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetAudioEncoderConfigurations(result);
        }

        /// <summary>
        /// The request is taken from index 0 of the array built in
        /// GetAudioEncoderConfigurationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioEncoderConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioEncoderConfigurationsRequest request = ((GetAudioEncoderConfigurationsRequest)(inValues[0]));
            return this.BeginGetAudioEncoderConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Wrapping the response in an array satisfies the EndOperationDelegate return type.
        /// </summary>
        private object[] OnEndGetAudioEncoderConfigurations(System.IAsyncResult result) {
            GetAudioEncoderConfigurationsResponse retVal = this.EndGetAudioEncoderConfigurations(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Converts the generic completion data into
        /// GetAudioEncoderConfigurationsCompletedEventArgs. It does so only when a handler is
        /// attached.
        /// </summary>
        private void OnGetAudioEncoderConfigurationsCompleted(object state) {
            if ((this.getAudioEncoderConfigurationsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getAudioEncoderConfigurationsCompletedHandler(this, new GetAudioEncoderConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Delegates to the two-argument overload with a null userState.
        /// </summary>
        public void GetAudioEncoderConfigurationsAsync(GetAudioEncoderConfigurationsRequest request) {
            this.GetAudioEncoderConfigurationsAsync(request, null);
        }

        /// <summary>
        /// Creates the begin, end and completion delegates once per client instance, then starts
        /// the call through InvokeAsync.
        /// </summary>
        public void GetAudioEncoderConfigurationsAsync(GetAudioEncoderConfigurationsRequest request, object userState) {
            if ((this.onBeginGetAudioEncoderConfigurationsDelegate == null)) {
                this.onBeginGetAudioEncoderConfigurationsDelegate = new BeginOperationDelegate(this.OnBeginGetAudioEncoderConfigurations);
            }
            if ((this.onEndGetAudioEncoderConfigurationsDelegate == null)) {
                this.onEndGetAudioEncoderConfigurationsDelegate = new EndOperationDelegate(this.OnEndGetAudioEncoderConfigurations);
            }
            if ((this.onGetAudioEncoderConfigurationsCompletedDelegate == null)) {
                this.onGetAudioEncoderConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioEncoderConfigurationsCompleted);
            }
            // Results reach subscribers only through the completed handler. This method itself
            // returns before the reply arrives.
            base.InvokeAsync(this.onBeginGetAudioEncoderConfigurationsDelegate, new object[] {
                        request}, this.onEndGetAudioEncoderConfigurationsDelegate, this.onGetAudioEncoderConfigurationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Synchronous channel call for the analytics configuration list.
        /// </summary>
        public GetVideoAnalyticsConfigurationsResponse GetVideoAnalyticsConfigurations(GetVideoAnalyticsConfigurationsRequest request) {
            return base.Channel.GetVideoAnalyticsConfigurations(request);
        }

        /// <summary>
        /// Asynchronous start. The IAsyncResult must later be given to
        /// EndGetVideoAnalyticsConfigurations.
        /// </summary>
        public System.IAsyncResult BeginGetVideoAnalyticsConfigurations(GetVideoAnalyticsConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoAnalyticsConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Waits if needed, then returns the response or rethrows the error the call produced.
        /// </summary>
        public GetVideoAnalyticsConfigurationsResponse EndGetVideoAnalyticsConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetVideoAnalyticsConfigurations(result);
        }

        /// <summary>
        /// The request comes out of slot 0, placed there by GetVideoAnalyticsConfigurationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoAnalyticsConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetVideoAnalyticsConfigurationsRequest request = ((GetVideoAnalyticsConfigurationsRequest)(inValues[0]));
            return this.BeginGetVideoAnalyticsConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// The response becomes the sole element of the results array.
        /// </summary>
        private object[] OnEndGetVideoAnalyticsConfigurations(System.IAsyncResult result) {
            GetVideoAnalyticsConfigurationsResponse retVal = this.EndGetVideoAnalyticsConfigurations(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Executes on the synchronization context captured at InvokeAsync time. A missing handler
        /// means the completion is dropped.
        /// </summary>
        private void OnGetVideoAnalyticsConfigurationsCompleted(object state) {
            if ((this.getVideoAnalyticsConfigurationsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getVideoAnalyticsConfigurationsCompletedHandler(this, new GetVideoAnalyticsConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with null userState.
        /// </summary>
        public void GetVideoAnalyticsConfigurationsAsync(GetVideoAnalyticsConfigurationsRequest request) {
            this.GetVideoAnalyticsConfigurationsAsync(request, null);
        }

        /// <summary>
        /// Lazily builds and caches the three delegates needed by InvokeAsync, so repeated calls
        /// don't allocate new ones.
        /// </summary>
        public void GetVideoAnalyticsConfigurationsAsync(GetVideoAnalyticsConfigurationsRequest request, object userState) {
            if ((this.onBeginGetVideoAnalyticsConfigurationsDelegate == null)) {
                this.onBeginGetVideoAnalyticsConfigurationsDelegate = new BeginOperationDelegate(this.OnBeginGetVideoAnalyticsConfigurations);
            }
            if ((this.onEndGetVideoAnalyticsConfigurationsDelegate == null)) {
                this.onEndGetVideoAnalyticsConfigurationsDelegate = new EndOperationDelegate(this.OnEndGetVideoAnalyticsConfigurations);
            }
            if ((this.onGetVideoAnalyticsConfigurationsCompletedDelegate == null)) {
                this.onGetVideoAnalyticsConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoAnalyticsConfigurationsCompleted);
            }
            // The argument order (begin adapter, inputs, end adapter, completion callback, user
            // state) follows the ClientBase.InvokeAsync signature.
            base.InvokeAsync(this.onBeginGetVideoAnalyticsConfigurationsDelegate, new object[] {
                        request}, this.onEndGetVideoAnalyticsConfigurationsDelegate, this.onGetVideoAnalyticsConfigurationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocks until the metadata configuration list returns, and propagates channel exceptions.
        /// </summary>
        public GetMetadataConfigurationsResponse GetMetadataConfigurations(GetMetadataConfigurationsRequest request) {
            return base.Channel.GetMetadataConfigurations(request);
        }

        /// <summary>
        /// Begins the call. callback runs on completion and asyncState is carried through
        /// unchanged.
        /// </summary>
        public System.IAsyncResult BeginGetMetadataConfigurations(GetMetadataConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMetadataConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Must be given the IAsyncResult from BeginGetMetadataConfigurations. Returns the response
        /// or throws the error the call produced.
        /// </summary>
        public GetMetadataConfigurationsResponse EndGetMetadataConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetMetadataConfigurations(result);
        }

        /// <summary>
        /// Casts slot 0 of the InvokeAsync input array back to the typed request.
        /// </summary>
        private System.IAsyncResult OnBeginGetMetadataConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetMetadataConfigurationsRequest request = ((GetMetadataConfigurationsRequest)(inValues[0]));
            return this.BeginGetMetadataConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Returns a one-element array so that Results[0] holds the response.
        /// </summary>
        private object[] OnEndGetMetadataConfigurations(System.IAsyncResult result) {
            GetMetadataConfigurationsResponse retVal = this.EndGetMetadataConfigurations(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// When a handler is attached, wraps the completion data in
        /// GetMetadataConfigurationsCompletedEventArgs and raises it.
        /// </summary>
        private void OnGetMetadataConfigurationsCompleted(object state) {
            if ((this.getMetadataConfigurationsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getMetadataConfigurationsCompletedHandler(this, new GetMetadataConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Null userState convenience overload.
        /// </summary>
        public void GetMetadataConfigurationsAsync(GetMetadataConfigurationsRequest request) {
            this.GetMetadataConfigurationsAsync(request, null);
        }

        /// <summary>
        /// Delegate fields are filled on first use only. Later calls go straight to InvokeAsync
        /// with the cached instances.
        /// </summary>
        public void GetMetadataConfigurationsAsync(GetMetadataConfigurationsRequest request, object userState) {
            if ((this.onBeginGetMetadataConfigurationsDelegate == null)) {
                this.onBeginGetMetadataConfigurationsDelegate = new BeginOperationDelegate(this.OnBeginGetMetadataConfigurations);
            }
            if ((this.onEndGetMetadataConfigurationsDelegate == null)) {
                this.onEndGetMetadataConfigurationsDelegate = new EndOperationDelegate(this.OnEndGetMetadataConfigurations);
            }
            if ((this.onGetMetadataConfigurationsCompletedDelegate == null)) {
                this.onGetMetadataConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMetadataConfigurationsCompleted);
            }
            // Starts the event-based call. The outcome is reported only through the completed
            // handler.
            base.InvokeAsync(this.onBeginGetMetadataConfigurationsDelegate, new object[] {
                        request}, this.onEndGetMetadataConfigurationsDelegate, this.onGetMetadataConfigurationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Synchronous call for audio output configurations. Any exception from the channel reaches
        /// the caller directly.
        /// </summary>
        public GetAudioOutputConfigurationsResponse GetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request) {
            return base.Channel.GetAudioOutputConfigurations(request);
        }

        /// <summary>
        /// Non-blocking start. End must be called with the returned token to receive the result.
        /// </summary>
        public System.IAsyncResult BeginGetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Finishes the call begun by BeginGetAudioOutputConfigurations.
        /// </summary>
        public GetAudioOutputConfigurationsResponse EndGetAudioOutputConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputConfigurations(result);
        }

        /// <summary>
        /// The request at index 0 was put there by GetAudioOutputConfigurationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioOutputConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioOutputConfigurationsRequest request = ((GetAudioOutputConfigurationsRequest)(inValues[0]));
            return this.BeginGetAudioOutputConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// The response is placed in a single-element array for the completed event's Results.
        /// </summary>
        private object[] OnEndGetAudioOutputConfigurations(System.IAsyncResult result) {
            GetAudioOutputConfigurationsResponse retVal = this.EndGetAudioOutputConfigurations(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises the typed completed event only when a handler exists. Error, Cancelled and
        /// UserState pass through unchanged.
        /// </summary>
        private void OnGetAudioOutputConfigurationsCompleted(object state) {
            if ((this.getAudioOutputConfigurationsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getAudioOutputConfigurationsCompletedHandler(this, new GetAudioOutputConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Calls the overload below with a null userState.
        /// </summary>
        public void GetAudioOutputConfigurationsAsync(GetAudioOutputConfigurationsRequest request) {
            this.GetAudioOutputConfigurationsAsync(request, null);
        }

        /// <summary>
        /// Builds the three InvokeAsync delegates on the first call and keeps them in fields for
        /// reuse.
        /// </summary>
        public void GetAudioOutputConfigurationsAsync(GetAudioOutputConfigurationsRequest request, object userState) {
            if ((this.onBeginGetAudioOutputConfigurationsDelegate == null)) {
                this.onBeginGetAudioOutputConfigurationsDelegate = new BeginOperationDelegate(this.OnBeginGetAudioOutputConfigurations);
            }
            if ((this.onEndGetAudioOutputConfigurationsDelegate == null)) {
                this.onEndGetAudioOutputConfigurationsDelegate = new EndOperationDelegate(this.OnEndGetAudioOutputConfigurations);
            }
            if ((this.onGetAudioOutputConfigurationsCompletedDelegate == null)) {
                this.onGetAudioOutputConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputConfigurationsCompleted);
            }
            // Passes the request inside an array, matching how OnBeginGetAudioOutputConfigurations
            // reads it.
            base.InvokeAsync(this.onBeginGetAudioOutputConfigurationsDelegate, new object[] {
                        request}, this.onEndGetAudioOutputConfigurationsDelegate, this.onGetAudioOutputConfigurationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call for audio decoder configurations.
        /// </summary>
        public GetAudioDecoderConfigurationsResponse GetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest request) {
            return base.Channel.GetAudioDecoderConfigurations(request);
        }

        /// <summary>
        /// Starts the decoder configuration query without blocking.
        /// </summary>
        public System.IAsyncResult BeginGetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioDecoderConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Returns the response for the matching Begin call, or throws the error that occurred.
        /// </summary>
        public GetAudioDecoderConfigurationsResponse EndGetAudioDecoderConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetAudioDecoderConfigurations(result);
        }

        /// <summary>
        /// The typed request is recovered from inValues[0].
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioDecoderConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioDecoderConfigurationsRequest request = ((GetAudioDecoderConfigurationsRequest)(inValues[0]));
            return this.BeginGetAudioDecoderConfigurations(request, callback, asyncState);
        }

        /// <summary>
        /// Results[0] of the completed event will be this response.
        /// </summary>
        private object[] OnEndGetAudioDecoderConfigurations(System.IAsyncResult result) {
            GetAudioDecoderConfigurationsResponse retVal = this.EndGetAudioDecoderConfigurations(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Delivered through the synchronization context captured by InvokeAsync. Skipped when no
        /// handler is attached.
        /// </summary>
        private void OnGetAudioDecoderConfigurationsCompleted(object state) {
            if ((this.getAudioDecoderConfigurationsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getAudioDecoderConfigurationsCompletedHandler(this, new GetAudioDecoderConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Forwards with null userState.
        /// </summary>
        public void GetAudioDecoderConfigurationsAsync(GetAudioDecoderConfigurationsRequest request) {
            this.GetAudioDecoderConfigurationsAsync(request, null);
        }

        /// <summary>
        /// Lazily caches the begin, end and completion delegates, then queues the call.
        /// </summary>
        public void GetAudioDecoderConfigurationsAsync(GetAudioDecoderConfigurationsRequest request, object userState) {
            if ((this.onBeginGetAudioDecoderConfigurationsDelegate == null)) {
                this.onBeginGetAudioDecoderConfigurationsDelegate = new BeginOperationDelegate(this.OnBeginGetAudioDecoderConfigurations);
            }
            if ((this.onEndGetAudioDecoderConfigurationsDelegate == null)) {
                this.onEndGetAudioDecoderConfigurationsDelegate = new EndOperationDelegate(this.OnEndGetAudioDecoderConfigurations);
            }
            if ((this.onGetAudioDecoderConfigurationsCompletedDelegate == null)) {
                this.onGetAudioDecoderConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioDecoderConfigurationsCompleted);
            }
            // Returns immediately, and the decoder list arrives through the completed handler.
            base.InvokeAsync(this.onBeginGetAudioDecoderConfigurationsDelegate, new object[] {
                        request}, this.onEndGetAudioDecoderConfigurationsDelegate, this.onGetAudioDecoderConfigurationsCompletedDelegate, userState);
        }

        /// <summary>
        /// Fetches a single video source configuration rather than a list, blocking until the reply
        /// arrives.
        /// </summary>
        public GetVideoSourceConfigurationResponse GetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request) {
            return base.Channel.GetVideoSourceConfiguration(request);
        }

        /// <summary>
        /// Asynchronous start of the single-configuration query. Pair it with
        /// EndGetVideoSourceConfiguration.
        /// </summary>
        public System.IAsyncResult BeginGetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSourceConfiguration(request, callback, asyncState);
        }

        /// <summary>
        /// Yields the single-configuration response, or rethrows the error raised during the call.
        /// </summary>
        public GetVideoSourceConfigurationResponse EndGetVideoSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSourceConfiguration(result);
        }

        /// <summary>
        /// Reads the typed request from slot 0 of the InvokeAsync inputs.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetVideoSourceConfigurationRequest request = ((GetVideoSourceConfigurationRequest)(inValues[0]));
            return this.BeginGetVideoSourceConfiguration(request, callback, asyncState);
        }

        /// <summary>
        /// Wraps the response as the lone results element.
        /// </summary>
        private object[] OnEndGetVideoSourceConfiguration(System.IAsyncResult result) {
            GetVideoSourceConfigurationResponse retVal = this.EndGetVideoSourceConfiguration(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Raises GetVideoSourceConfigurationCompletedEventArgs on the captured context when a
        /// handler is attached.
        /// </summary>
        private void OnGetVideoSourceConfigurationCompleted(object state) {
            if ((this.getVideoSourceConfigurationCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getVideoSourceConfigurationCompletedHandler(this, new GetVideoSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void GetVideoSourceConfigurationAsync(GetVideoSourceConfigurationRequest request) {
            this.GetVideoSourceConfigurationAsync(request, null);
        }

        /// <summary>
        /// Initializes and caches the three delegates once, then hands them to InvokeAsync.
        /// </summary>
        public void GetVideoSourceConfigurationAsync(GetVideoSourceConfigurationRequest request, object userState) {
            if ((this.onBeginGetVideoSourceConfigurationDelegate == null)) {
                this.onBeginGetVideoSourceConfigurationDelegate = new BeginOperationDelegate(this.OnBeginGetVideoSourceConfiguration);
            }
            if ((this.onEndGetVideoSourceConfigurationDelegate == null)) {
                this.onEndGetVideoSourceConfigurationDelegate = new EndOperationDelegate(this.OnEndGetVideoSourceConfiguration);
            }
            if ((this.onGetVideoSourceConfigurationCompletedDelegate == null)) {
                this.onGetVideoSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourceConfigurationCompleted);
            }
            // The request is wrapped for OnBeginGetVideoSourceConfiguration, which unwraps index
            // 0.
            base.InvokeAsync(this.onBeginGetVideoSourceConfigurationDelegate, new object[] {
                        request}, this.onEndGetVideoSourceConfigurationDelegate, this.onGetVideoSourceConfigurationCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking fetch of a single video encoder configuration. Channel exceptions propagate to
        /// the caller.
        /// </summary>
        public GetVideoEncoderConfigurationResponse GetVideoEncoderConfiguration(GetVideoEncoderConfigurationRequest request) {
            return base.Channel.GetVideoEncoderConfiguration(request);
        }

        /// <summary>
        /// Non-blocking start. Keep the returned token for EndGetVideoEncoderConfiguration.
        /// </summary>
        public System.IAsyncResult BeginGetVideoEncoderConfiguration(GetVideoEncoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoEncoderConfiguration(request, callback, asyncState);
        }

        /// <summary>
        /// Completes the single encoder configuration call and returns its response, or throws the
        /// call's error.
        /// </summary>
        public GetVideoEncoderConfigurationResponse EndGetVideoEncoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetVideoEncoderConfiguration(result);
        }

        /// <summary>
        /// Casts inValues[0] back to the typed request supplied by the Async path.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetVideoEncoderConfigurationRequest request = ((GetVideoEncoderConfigurationRequest)(inValues[0]));
            return this.BeginGetVideoEncoderConfiguration(request, callback, asyncState);
        }

        /// <summary>
        /// The one-element array becomes Results on the completed event args.
        /// </summary>
        private object[] OnEndGetVideoEncoderConfiguration(System.IAsyncResult result) {
            GetVideoEncoderConfigurationResponse retVal = this.EndGetVideoEncoderConfiguration(result);
            return new object[] {
                    retVal};
        }

        /// <summary>
        /// Converts the generic completion into the typed event args, but only when a handler is
        /// attached to receive them.
        /// </summary>
        private void OnGetVideoEncoderConfigurationCompleted(object state) {
            if ((this.getVideoEncoderConfigurationCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getVideoEncoderConfigurationCompletedHandler(this, new GetVideoEncoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Event-based start with no user state. It forwards to the overload that also takes
        /// userState.
        /// </summary>
        public void GetVideoEncoderConfigurationAsync(GetVideoEncoderConfigurationRequest request) {
            this.GetVideoEncoderConfigurationAsync(request, null);
        }
    }
}
