/*
 * Calls remote Media service operations that either fetch compatible configurations or set source
 * and encoder configurations, and offers each operation in up to three forms: a blocking call, a
 * Begin/End pair and an event-based Async method. The blocking and Begin/End forms pass straight
 * to the channel that ClientBase<Media> supplies. The event-based form gives
 * ClientBase.InvokeAsync three delegates held in per-operation fields. An OnBegin adapter takes
 * the request out of an object array, an OnEnd adapter wraps the response in a one-element array,
 * and an OnCompleted handler raises the operation's Completed event. Each field is created on
 * first use and then reused by later calls on the same client.
 */
namespace onvif10_media {
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {
        
        /// <summary>
        /// Starts the compatible audio encoder query without blocking. Each of the three delegate
        /// fields is created only while it is still null, so repeated calls on this client reuse
        /// the same delegate objects instead of allocating new ones each time.
        /// </summary>
        public void GetCompatibleAudioEncoderConfigurationsAsync(GetCompatibleAudioEncoderConfigurationsRequest request, object userState) {
            if ((this.onBeginGetCompatibleAudioEncoderConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleAudioEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleAudioEncoderConfigurations);
            }
            if ((this.onEndGetCompatibleAudioEncoderConfigurationsDelegate == null)) {
                this.onEndGetCompatibleAudioEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleAudioEncoderConfigurations);
            }
            if ((this.onGetCompatibleAudioEncoderConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleAudioEncoderConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleAudioEncoderConfigurationsCompleted);
            }
            // InvokeAsync runs the begin delegate with this array and calls the end delegate when
            // the channel finishes. It then posts the completed delegate with userState through
            // the synchronization context captured here, so the Completed event is raised on that
            // context rather than on an I/O thread. The request must sit at index 0 because the
            // OnBegin adapter reads it from there.
            base.InvokeAsync(this.onBeginGetCompatibleAudioEncoderConfigurationsDelegate, new object[] {
                        request}, this.onEndGetCompatibleAudioEncoderConfigurationsDelegate, this.onGetCompatibleAudioEncoderConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocks until the service replies. Any fault or communication failure from the channel
        /// reaches the caller directly, because nothing here catches it.
        /// </summary>
        public GetCompatibleAudioSourceConfigurationsResponse GetCompatibleAudioSourceConfigurations(GetCompatibleAudioSourceConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioSourceConfigurations(request);
        }
        
        /// <summary>
        /// Returns at once. The callback runs when the reply arrives, and asyncState travels back
        /// on the returned IAsyncResult. That IAsyncResult must later be passed to
        /// EndGetCompatibleAudioSourceConfigurations on this same client to get the response.
        /// </summary>
        public System.IAsyncResult BeginGetCompatibleAudioSourceConfigurations(GetCompatibleAudioSourceConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleAudioSourceConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Gives back the response for a call started by the Begin method above. A failure that
        /// happened during the call is thrown here, not in Begin.
        /// </summary>
        public GetCompatibleAudioSourceConfigurationsResponse EndGetCompatibleAudioSourceConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleAudioSourceConfigurations(result);
        }
        
        /// <summary>
        /// Matches BeginOperationDelegate so InvokeAsync can call it. inValues is the one-element
        /// array built in GetCompatibleAudioSourceConfigurationsAsync. If any other type sat at
        /// index 0, the cast would throw InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleAudioSourceConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetCompatibleAudioSourceConfigurationsRequest request = ((GetCompatibleAudioSourceConfigurationsRequest)(inValues[0]));
            return this.BeginGetCompatibleAudioSourceConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Matches EndOperationDelegate. The returned array becomes Results on the completed event
        /// args, with the response at index 0.
        /// </summary>
        private object[] OnEndGetCompatibleAudioSourceConfigurations(System.IAsyncResult result) {
            GetCompatibleAudioSourceConfigurationsResponse retVal = this.EndGetCompatibleAudioSourceConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs when ClientBase delivers the posted completion. state is the
        /// InvokeAsyncCompletedEventArgs that ClientBase built from the end step. With no
        /// subscriber, the response or error is dropped silently.
        /// </summary>
        private void OnGetCompatibleAudioSourceConfigurationsCompleted(object state) {
            if ((this.GetCompatibleAudioSourceConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // Error, Cancelled and UserState are copied along with Results so a handler can
                // tell a failed call from a successful one. An exception from the end step reaches
                // the handler through Error instead of being thrown.
                this.GetCompatibleAudioSourceConfigurationsCompleted(this, new GetCompatibleAudioSourceConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState, so handlers cannot use UserState to tell overlapping calls of
        /// this operation apart.
        /// </summary>
        public void GetCompatibleAudioSourceConfigurationsAsync(GetCompatibleAudioSourceConfigurationsRequest request) {
            this.GetCompatibleAudioSourceConfigurationsAsync(request, null);
        }
        
        /// <summary>
        /// Uses its own set of three delegate fields, separate from every other operation's set.
        /// Completions of different operations therefore go to different events and never cross
        /// over.
        /// </summary>
        public void GetCompatibleAudioSourceConfigurationsAsync(GetCompatibleAudioSourceConfigurationsRequest request, object userState) {
            if ((this.onBeginGetCompatibleAudioSourceConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleAudioSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleAudioSourceConfigurations);
            }
            if ((this.onEndGetCompatibleAudioSourceConfigurationsDelegate == null)) {
                this.onEndGetCompatibleAudioSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleAudioSourceConfigurations);
            }
            if ((this.onGetCompatibleAudioSourceConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleAudioSourceConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleAudioSourceConfigurationsCompleted);
            }
            // The request is wrapped in a fresh array on each call, so concurrent calls do not
            // share argument storage.
            base.InvokeAsync(this.onBeginGetCompatibleAudioSourceConfigurationsDelegate, new object[] {
                        request}, this.onEndGetCompatibleAudioSourceConfigurationsDelegate, this.onGetCompatibleAudioSourceConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query for compatible video analytics configurations, sent as one request and
        /// answered with one response.
        /// </summary>
        public GetCompatibleVideoAnalyticsConfigurationsResponse GetCompatibleVideoAnalyticsConfigurations(GetCompatibleVideoAnalyticsConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoAnalyticsConfigurations(request);
        }
        
        /// <summary>
        /// A thin pass-through to the channel. Threading and timeouts come from the channel, not
        /// from this method.
        /// </summary>
        public System.IAsyncResult BeginGetCompatibleVideoAnalyticsConfigurations(GetCompatibleVideoAnalyticsConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleVideoAnalyticsConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult returned by
        /// BeginGetCompatibleVideoAnalyticsConfigurations. Any failure from the remote call is
        /// thrown here.
        /// </summary>
        public GetCompatibleVideoAnalyticsConfigurationsResponse EndGetCompatibleVideoAnalyticsConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleVideoAnalyticsConfigurations(result);
        }
        
        /// <summary>
        /// Reads the request from index 0 of the array that
        /// GetCompatibleVideoAnalyticsConfigurationsAsync built, then starts the call through the
        /// public Begin method.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleVideoAnalyticsConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetCompatibleVideoAnalyticsConfigurationsRequest request = ((GetCompatibleVideoAnalyticsConfigurationsRequest)(inValues[0]));
            return this.BeginGetCompatibleVideoAnalyticsConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// The End call here may throw. Because InvokeAsync calls this adapter, the exception is
        /// captured into the completed event args instead of reaching the caller of the Async
        /// method.
        /// </summary>
        private object[] OnEndGetCompatibleVideoAnalyticsConfigurations(System.IAsyncResult result) {
            GetCompatibleVideoAnalyticsConfigurationsResponse retVal = this.EndGetCompatibleVideoAnalyticsConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetCompatibleVideoAnalyticsConfigurationsCompleted only when at least one handler
        /// is attached.
        /// </summary>
        private void OnGetCompatibleVideoAnalyticsConfigurationsCompleted(object state) {
            if ((this.GetCompatibleVideoAnalyticsConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleVideoAnalyticsConfigurationsCompleted(this, new GetCompatibleVideoAnalyticsConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Shorthand for the two-argument overload with a null userState.
        /// </summary>
        public void GetCompatibleVideoAnalyticsConfigurationsAsync(GetCompatibleVideoAnalyticsConfigurationsRequest request) {
            this.GetCompatibleVideoAnalyticsConfigurationsAsync(request, null);
        }
        
        /// <summary>
        /// The delegate fields start out null and are created here on first use. After that, every
        /// later call on this client reuses the same delegates.
        /// </summary>
        public void GetCompatibleVideoAnalyticsConfigurationsAsync(GetCompatibleVideoAnalyticsConfigurationsRequest request, object userState) {
            if ((this.onBeginGetCompatibleVideoAnalyticsConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleVideoAnalyticsConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleVideoAnalyticsConfigurations);
            }
            if ((this.onEndGetCompatibleVideoAnalyticsConfigurationsDelegate == null)) {
                this.onEndGetCompatibleVideoAnalyticsConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleVideoAnalyticsConfigurations);
            }
            if ((this.onGetCompatibleVideoAnalyticsConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleVideoAnalyticsConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleVideoAnalyticsConfigurationsCompleted);
            }
            // Returns before the reply arrives. The result is available only through the
            // GetCompatibleVideoAnalyticsConfigurationsCompleted event.
            base.InvokeAsync(this.onBeginGetCompatibleVideoAnalyticsConfigurationsDelegate, new object[] {
                        request}, this.onEndGetCompatibleVideoAnalyticsConfigurationsDelegate, this.onGetCompatibleVideoAnalyticsConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query for compatible metadata configurations through the client's channel.
        /// </summary>
        public GetCompatibleMetadataConfigurationsResponse GetCompatibleMetadataConfigurations(GetCompatibleMetadataConfigurationsRequest request) {
            return base.Channel.GetCompatibleMetadataConfigurations(request);
        }
        
        /// <summary>
        /// Begin half of the asynchronous pattern. The callback and asyncState are handed to the
        /// channel unchanged.
        /// </summary>
        public System.IAsyncResult BeginGetCompatibleMetadataConfigurations(GetCompatibleMetadataConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleMetadataConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the metadata query. It blocks if the call has not finished yet and throws any
        /// failure from the call.
        /// </summary>
        public GetCompatibleMetadataConfigurationsResponse EndGetCompatibleMetadataConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleMetadataConfigurations(result);
        }
        
        /// <summary>
        /// Turns the InvokeAsync argument array back into a typed request. Index 0 matches the
        /// array built in GetCompatibleMetadataConfigurationsAsync.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleMetadataConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetCompatibleMetadataConfigurationsRequest request = ((GetCompatibleMetadataConfigurationsRequest)(inValues[0]));
            return this.BeginGetCompatibleMetadataConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the typed response in an object array, the shape that ClientBase expects back from
        /// an end delegate.
        /// </summary>
        private object[] OnEndGetCompatibleMetadataConfigurations(System.IAsyncResult result) {
            GetCompatibleMetadataConfigurationsResponse retVal = this.EndGetCompatibleMetadataConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The cast relies on ClientBase always passing InvokeAsyncCompletedEventArgs as state to
        /// the completed callback.
        /// </summary>
        private void OnGetCompatibleMetadataConfigurationsCompleted(object state) {
            if ((this.GetCompatibleMetadataConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleMetadataConfigurationsCompleted(this, new GetCompatibleMetadataConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload. Handlers receive null in UserState.
        /// </summary>
        public void GetCompatibleMetadataConfigurationsAsync(GetCompatibleMetadataConfigurationsRequest request) {
            this.GetCompatibleMetadataConfigurationsAsync(request, null);
        }
        
        /// <summary>
        /// Same sequence as the other Async methods: create the begin, end and completed delegates
        /// if they are missing, then hand them to InvokeAsync.
        /// </summary>
        public void GetCompatibleMetadataConfigurationsAsync(GetCompatibleMetadataConfigurationsRequest request, object userState) {
            if ((this.onBeginGetCompatibleMetadataConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleMetadataConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleMetadataConfigurations);
            }
            if ((this.onEndGetCompatibleMetadataConfigurationsDelegate == null)) {
                this.onEndGetCompatibleMetadataConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleMetadataConfigurations);
            }
            if ((this.onGetCompatibleMetadataConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleMetadataConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleMetadataConfigurationsCompleted);
            }
            // The Completed event fires after the end step runs, whether the call succeeded or
            // failed.
            base.InvokeAsync(this.onBeginGetCompatibleMetadataConfigurationsDelegate, new object[] {
                        request}, this.onEndGetCompatibleMetadataConfigurationsDelegate, this.onGetCompatibleMetadataConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query for compatible audio output configurations.
        /// </summary>
        public GetCompatibleAudioOutputConfigurationsResponse GetCompatibleAudioOutputConfigurations(GetCompatibleAudioOutputConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioOutputConfigurations(request);
        }
        
        /// <summary>
        /// Begin of the asynchronous form. Pair it with EndGetCompatibleAudioOutputConfigurations.
        /// </summary>
        public System.IAsyncResult BeginGetCompatibleAudioOutputConfigurations(GetCompatibleAudioOutputConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleAudioOutputConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the typed response or throws the error from the remote call.
        /// </summary>
        public GetCompatibleAudioOutputConfigurationsResponse EndGetCompatibleAudioOutputConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleAudioOutputConfigurations(result);
        }
        
        /// <summary>
        /// Reads the request from index 0 of the argument array that InvokeAsync passes in.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleAudioOutputConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetCompatibleAudioOutputConfigurationsRequest request = ((GetCompatibleAudioOutputConfigurationsRequest)(inValues[0]));
            return this.BeginGetCompatibleAudioOutputConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// The one-element array returned here is what the completed event args expose as Results.
        /// </summary>
        private object[] OnEndGetCompatibleAudioOutputConfigurations(System.IAsyncResult result) {
            GetCompatibleAudioOutputConfigurationsResponse retVal = this.EndGetCompatibleAudioOutputConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Turns the general completion state into the operation's own event args type, then raises
        /// the event with this client as sender.
        /// </summary>
        private void OnGetCompatibleAudioOutputConfigurationsCompleted(object state) {
            if ((this.GetCompatibleAudioOutputConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleAudioOutputConfigurationsCompleted(this, new GetCompatibleAudioOutputConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void GetCompatibleAudioOutputConfigurationsAsync(GetCompatibleAudioOutputConfigurationsRequest request) {
            this.GetCompatibleAudioOutputConfigurationsAsync(request, null);
        }
        
        /// <summary>
        /// Caches each delegate the first time it is needed, then starts the call through
        /// InvokeAsync.
        /// </summary>
        public void GetCompatibleAudioOutputConfigurationsAsync(GetCompatibleAudioOutputConfigurationsRequest request, object userState) {
            if ((this.onBeginGetCompatibleAudioOutputConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleAudioOutputConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleAudioOutputConfigurations);
            }
            if ((this.onEndGetCompatibleAudioOutputConfigurationsDelegate == null)) {
                this.onEndGetCompatibleAudioOutputConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleAudioOutputConfigurations);
            }
            if ((this.onGetCompatibleAudioOutputConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleAudioOutputConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleAudioOutputConfigurationsCompleted);
            }
            // The completed delegate is posted through the context captured at this call. If that
            // context is a UI thread that never pumps messages, the Completed event is never
            // raised.
            base.InvokeAsync(this.onBeginGetCompatibleAudioOutputConfigurationsDelegate, new object[] {
                        request}, this.onEndGetCompatibleAudioOutputConfigurationsDelegate, this.onGetCompatibleAudioOutputConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking query for compatible audio decoder configurations.
        /// </summary>
        public GetCompatibleAudioDecoderConfigurationsResponse GetCompatibleAudioDecoderConfigurations(GetCompatibleAudioDecoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioDecoderConfigurations(request);
        }
        
        /// <summary>
        /// Returns at once. The reply is picked up by EndGetCompatibleAudioDecoderConfigurations.
        /// </summary>
        public System.IAsyncResult BeginGetCompatibleAudioDecoderConfigurations(GetCompatibleAudioDecoderConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleAudioDecoderConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Throws any fault or communication error that the decoder query hit.
        /// </summary>
        public GetCompatibleAudioDecoderConfigurationsResponse EndGetCompatibleAudioDecoderConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleAudioDecoderConfigurations(result);
        }
        
        /// <summary>
        /// Adapter for InvokeAsync. The cast expects the request at index 0.
        /// </summary>
        private System.IAsyncResult OnBeginGetCompatibleAudioDecoderConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetCompatibleAudioDecoderConfigurationsRequest request = ((GetCompatibleAudioDecoderConfigurationsRequest)(inValues[0]));
            return this.BeginGetCompatibleAudioDecoderConfigurations(request, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the response as the only element of the result array.
        /// </summary>
        private object[] OnEndGetCompatibleAudioDecoderConfigurations(System.IAsyncResult result) {
            GetCompatibleAudioDecoderConfigurationsResponse retVal = this.EndGetCompatibleAudioDecoderConfigurations(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// If no handler is attached, the result of the decoder query is discarded.
        /// </summary>
        private void OnGetCompatibleAudioDecoderConfigurationsCompleted(object state) {
            if ((this.GetCompatibleAudioDecoderConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleAudioDecoderConfigurationsCompleted(this, new GetCompatibleAudioDecoderConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload that passes a null userState.
        /// </summary>
        public void GetCompatibleAudioDecoderConfigurationsAsync(GetCompatibleAudioDecoderConfigurationsRequest request) {
            this.GetCompatibleAudioDecoderConfigurationsAsync(request, null);
        }
        
        /// <summary>
        /// Creates the delegates on first use, then starts the decoder query through InvokeAsync.
        /// </summary>
        public void GetCompatibleAudioDecoderConfigurationsAsync(GetCompatibleAudioDecoderConfigurationsRequest request, object userState) {
            if ((this.onBeginGetCompatibleAudioDecoderConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleAudioDecoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleAudioDecoderConfigurations);
            }
            if ((this.onEndGetCompatibleAudioDecoderConfigurationsDelegate == null)) {
                this.onEndGetCompatibleAudioDecoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleAudioDecoderConfigurations);
            }
            if ((this.onGetCompatibleAudioDecoderConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleAudioDecoderConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleAudioDecoderConfigurationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCompatibleAudioDecoderConfigurationsDelegate, new object[] {
                        request}, this.onEndGetCompatibleAudioDecoderConfigurationsDelegate, this.onGetCompatibleAudioDecoderConfigurationsCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Sends a video source configuration to the service and blocks until it replies. Unlike
        /// the queries above, this call asks the device to change its settings.
        /// </summary>
        public SetVideoSourceConfigurationResponse SetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request) {
            return base.Channel.SetVideoSourceConfiguration(request);
        }
        
        /// <summary>
        /// Starts the set without blocking. The device may already have applied the change before
        /// EndSetVideoSourceConfiguration is called.
        /// </summary>
        public System.IAsyncResult BeginSetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVideoSourceConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Throws here if the service rejected the configuration or the call failed.
        /// </summary>
        public SetVideoSourceConfigurationResponse EndSetVideoSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetVideoSourceConfiguration(result);
        }
        
        /// <summary>
        /// Adapter that reads the set request from index 0 of the argument array.
        /// </summary>
        private System.IAsyncResult OnBeginSetVideoSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetVideoSourceConfigurationRequest request = ((SetVideoSourceConfigurationRequest)(inValues[0]));
            return this.BeginSetVideoSourceConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the set response as the only element of the result array.
        /// </summary>
        private object[] OnEndSetVideoSourceConfiguration(System.IAsyncResult result) {
            SetVideoSourceConfigurationResponse retVal = this.EndSetVideoSourceConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetVideoSourceConfigurationCompleted. Handlers should check Error before trusting
        /// that the change took effect.
        /// </summary>
        private void OnSetVideoSourceConfigurationCompleted(object state) {
            if ((this.SetVideoSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetVideoSourceConfigurationCompleted(this, new SetVideoSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes a null userState.
        /// </summary>
        public void SetVideoSourceConfigurationAsync(SetVideoSourceConfigurationRequest request) {
            this.SetVideoSourceConfigurationAsync(request, null);
        }
        
        /// <summary>
        /// Creates the delegate fields on first use and reuses them on later calls.
        /// </summary>
        public void SetVideoSourceConfigurationAsync(SetVideoSourceConfigurationRequest request, object userState) {
            if ((this.onBeginSetVideoSourceConfigurationDelegate == null)) {
                this.onBeginSetVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetVideoSourceConfiguration);
            }
            if ((this.onEndSetVideoSourceConfigurationDelegate == null)) {
                this.onEndSetVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetVideoSourceConfiguration);
            }
            if ((this.onSetVideoSourceConfigurationCompletedDelegate == null)) {
                this.onSetVideoSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVideoSourceConfigurationCompleted);
            }
            // Returns at once. Success or failure of the set is reported only through
            // SetVideoSourceConfigurationCompleted.
            base.InvokeAsync(this.onBeginSetVideoSourceConfigurationDelegate, new object[] {
                        request}, this.onEndSetVideoSourceConfigurationDelegate, this.onSetVideoSourceConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking set of a video encoder configuration. Any error is thrown to the caller.
        /// </summary>
        public SetVideoEncoderConfigurationResponse SetVideoEncoderConfiguration(SetVideoEncoderConfigurationRequest request) {
            return base.Channel.SetVideoEncoderConfiguration(request);
        }
        
        /// <summary>
        /// Begin half of the video encoder set.
        /// </summary>
        public System.IAsyncResult BeginSetVideoEncoderConfiguration(SetVideoEncoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVideoEncoderConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the video encoder set and throws if it failed.
        /// </summary>
        public SetVideoEncoderConfigurationResponse EndSetVideoEncoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetVideoEncoderConfiguration(result);
        }
        
        /// <summary>
        /// Reads the request from index 0, the layout built by SetVideoEncoderConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginSetVideoEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetVideoEncoderConfigurationRequest request = ((SetVideoEncoderConfigurationRequest)(inValues[0]));
            return this.BeginSetVideoEncoderConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the response for ClientBase. If EndSetVideoEncoderConfiguration throws, ClientBase
        /// reports the error through the completed event args.
        /// </summary>
        private object[] OnEndSetVideoEncoderConfiguration(System.IAsyncResult result) {
            SetVideoEncoderConfigurationResponse retVal = this.EndSetVideoEncoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises the event only when a handler is attached. Otherwise the outcome is lost.
        /// </summary>
        private void OnSetVideoEncoderConfigurationCompleted(object state) {
            if ((this.SetVideoEncoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetVideoEncoderConfigurationCompleted(this, new SetVideoEncoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState.
        /// </summary>
        public void SetVideoEncoderConfigurationAsync(SetVideoEncoderConfigurationRequest request) {
            this.SetVideoEncoderConfigurationAsync(request, null);
        }
        
        /// <summary>
        /// Creates each delegate field on first use, then starts the set through InvokeAsync.
        /// </summary>
        public void SetVideoEncoderConfigurationAsync(SetVideoEncoderConfigurationRequest request, object userState) {
            if ((this.onBeginSetVideoEncoderConfigurationDelegate == null)) {
                this.onBeginSetVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetVideoEncoderConfiguration);
            }
            if ((this.onEndSetVideoEncoderConfigurationDelegate == null)) {
                this.onEndSetVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetVideoEncoderConfiguration);
            }
            if ((this.onSetVideoEncoderConfigurationCompletedDelegate == null)) {
                this.onSetVideoEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVideoEncoderConfigurationCompleted);
            }
            // The completed delegate runs on the synchronization context captured at this call.
            base.InvokeAsync(this.onBeginSetVideoEncoderConfigurationDelegate, new object[] {
                        request}, this.onEndSetVideoEncoderConfigurationDelegate, this.onSetVideoEncoderConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking set of an audio source configuration.
        /// </summary>
        public SetAudioSourceConfigurationResponse SetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request) {
            return base.Channel.SetAudioSourceConfiguration(request);
        }
        
        /// <summary>
        /// Starts the audio source set. Pair it with EndSetAudioSourceConfiguration.
        /// </summary>
        public System.IAsyncResult BeginSetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAudioSourceConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the response or throws the call's error.
        /// </summary>
        public SetAudioSourceConfigurationResponse EndSetAudioSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetAudioSourceConfiguration(result);
        }
        
        /// <summary>
        /// Adapter that reads the request from index 0 of the argument array.
        /// </summary>
        private System.IAsyncResult OnBeginSetAudioSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetAudioSourceConfigurationRequest request = ((SetAudioSourceConfigurationRequest)(inValues[0]));
            return this.BeginSetAudioSourceConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// The response becomes the only entry in Results.
        /// </summary>
        private object[] OnEndSetAudioSourceConfiguration(System.IAsyncResult result) {
            SetAudioSourceConfigurationResponse retVal = this.EndSetAudioSourceConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Translates the completion state into SetAudioSourceConfigurationCompletedEventArgs.
        /// </summary>
        private void OnSetAudioSourceConfigurationCompleted(object state) {
            if ((this.SetAudioSourceConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAudioSourceConfigurationCompleted(this, new SetAudioSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Passes null as userState.
        /// </summary>
        public void SetAudioSourceConfigurationAsync(SetAudioSourceConfigurationRequest request) {
            this.SetAudioSourceConfigurationAsync(request, null);
        }
        
        /// <summary>
        /// Creates the delegate fields on first use and hands them to InvokeAsync.
        /// </summary>
        public void SetAudioSourceConfigurationAsync(SetAudioSourceConfigurationRequest request, object userState) {
            if ((this.onBeginSetAudioSourceConfigurationDelegate == null)) {
                this.onBeginSetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetAudioSourceConfiguration);
            }
            if ((this.onEndSetAudioSourceConfigurationDelegate == null)) {
                this.onEndSetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetAudioSourceConfiguration);
            }
            if ((this.onSetAudioSourceConfigurationCompletedDelegate == null)) {
                this.onSetAudioSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAudioSourceConfigurationCompleted);
            }
            // Returns at once. The outcome of the set arrives through
            // SetAudioSourceConfigurationCompleted.
            base.InvokeAsync(this.onBeginSetAudioSourceConfigurationDelegate, new object[] {
                        request}, this.onEndSetAudioSourceConfigurationDelegate, this.onSetAudioSourceConfigurationCompletedDelegate, userState);
        }
        
        /// <summary>
        /// Blocking set of an audio encoder configuration. Errors reach the caller unchanged.
        /// </summary>
        public SetAudioEncoderConfigurationResponse SetAudioEncoderConfiguration(SetAudioEncoderConfigurationRequest request) {
            return base.Channel.SetAudioEncoderConfiguration(request);
        }
        
        /// <summary>
        /// Begin half of the audio encoder set. The callback and asyncState go to the channel
        /// unchanged.
        /// </summary>
        public System.IAsyncResult BeginSetAudioEncoderConfiguration(SetAudioEncoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAudioEncoderConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the audio encoder set and throws any failure from the call.
        /// </summary>
        public SetAudioEncoderConfigurationResponse EndSetAudioEncoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetAudioEncoderConfiguration(result);
        }
        
        /// <summary>
        /// Adapter for InvokeAsync that reads the request from index 0.
        /// </summary>
        private System.IAsyncResult OnBeginSetAudioEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetAudioEncoderConfigurationRequest request = ((SetAudioEncoderConfigurationRequest)(inValues[0]));
            return this.BeginSetAudioEncoderConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the audio encoder response in a one-element result array.
        /// </summary>
        private object[] OnEndSetAudioEncoderConfiguration(System.IAsyncResult result) {
            SetAudioEncoderConfigurationResponse retVal = this.EndSetAudioEncoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetAudioEncoderConfigurationCompleted with the copied Results, Error, Cancelled
        /// and UserState, but only if a handler is attached.
        /// </summary>
        private void OnSetAudioEncoderConfigurationCompleted(object state) {
            if ((this.SetAudioEncoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAudioEncoderConfigurationCompleted(this, new SetAudioEncoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
    }
}
