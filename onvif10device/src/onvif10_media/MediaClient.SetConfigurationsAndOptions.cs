/*
 * Forwards each media operation to the WCF channel in three styles: a blocking call, a Begin/End
 * pair, and an event-based XxxAsync method. The operations set audio encoder, video analytics,
 * metadata, audio output and audio decoder configurations, and get option sets for video source,
 * video encoder, audio source, audio encoder and metadata configurations. In the event-based path,
 * XxxAsync caches three delegates in instance fields and passes them to ClientBase.InvokeAsync
 * with the request wrapped in a one-element array. InvokeAsync calls OnBeginXxx, which unwraps the
 * request and calls BeginXxx. On completion, OnEndXxx calls EndXxx and wraps the response.
 * ClientBase then posts OnXxxCompleted, which turns the InvokeAsyncCompletedEventArgs into typed
 * event args for subscribers.
 */
namespace onvif10_media {
    using System;
    
    
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {

        /// <summary>
        /// Passes a null userState, so the completed event's UserState is null. That value cannot
        /// be used to tell overlapping calls on this client apart.
        /// </summary>
        public void SetAudioEncoderConfigurationAsync(SetAudioEncoderConfigurationRequest request) {
            this.SetAudioEncoderConfigurationAsync(request, null);
        }

        /// <summary>
        /// Each of the three delegate fields is created only when it is still null. A second call
        /// on the same client therefore reuses the same delegate instances rather than allocating
        /// new ones.
        /// </summary>
        public void SetAudioEncoderConfigurationAsync(SetAudioEncoderConfigurationRequest request, object userState) {
            // Begin delegate: InvokeAsync calls it to start the channel operation with the packed
            // input values.
            if ((this.onBeginSetAudioEncoderConfigurationDelegate == null)) {
                this.onBeginSetAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetAudioEncoderConfiguration);
            }
            // End delegate: InvokeAsync calls it once the channel operation completes, to collect
            // the response as an object array.
            if ((this.onEndSetAudioEncoderConfigurationDelegate == null)) {
                this.onEndSetAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetAudioEncoderConfiguration);
            }
            // Completion callback: ClientBase posts it with an InvokeAsyncCompletedEventArgs as
            // its state, and it raises the typed completed event.
            if ((this.onSetAudioEncoderConfigurationCompletedDelegate == null)) {
                this.onSetAudioEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAudioEncoderConfigurationCompleted);
            }
            // The request goes at index 0 of the inValues array, which is the only slot the
            // matching OnBegin method reads. The userState is carried through unchanged to the
            // completed event args.
            base.InvokeAsync(this.onBeginSetAudioEncoderConfigurationDelegate, new object[] {
                        request}, this.onEndSetAudioEncoderConfigurationDelegate, this.onSetAudioEncoderConfigurationCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocks until the channel returns a response. Any exception the channel throws, such as a
        /// SOAP fault or a communication error, reaches the caller directly, with no wrapping.
        /// </summary>
        public SetVideoAnalyticsConfigurationResponse SetVideoAnalyticsConfiguration(SetVideoAnalyticsConfigurationRequest request) {
            return base.Channel.SetVideoAnalyticsConfiguration(request);
        }

        /// <summary>
        /// The callback and asyncState are passed to the channel untouched. The returned
        /// IAsyncResult must later be handed to EndSetVideoAnalyticsConfiguration to get the
        /// response or the error.
        /// </summary>
        public System.IAsyncResult BeginSetVideoAnalyticsConfiguration(SetVideoAnalyticsConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVideoAnalyticsConfiguration(request, callback, asyncState);
        }

        /// <summary>
        /// Accepts only the IAsyncResult from a matching BeginSetVideoAnalyticsConfiguration. Under
        /// the standard Begin/End pattern it waits if the operation is not yet finished and
        /// rethrows any failure from the call.
        /// </summary>
        public SetVideoAnalyticsConfigurationResponse EndSetVideoAnalyticsConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetVideoAnalyticsConfiguration(result);
        }
        
        /// <summary>
        /// Matches the BeginOperationDelegate signature, so ClientBase can start the call without
        /// knowing the request type. The cast assumes index 0 holds a
        /// SetVideoAnalyticsConfigurationRequest, as SetVideoAnalyticsConfigurationAsync arranges;
        /// any other object there throws InvalidCastException.
        /// </summary>
        private System.IAsyncResult OnBeginSetVideoAnalyticsConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetVideoAnalyticsConfigurationRequest request = ((SetVideoAnalyticsConfigurationRequest)(inValues[0]));
            return this.BeginSetVideoAnalyticsConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the single response into a one-element array, which is the shape
        /// EndOperationDelegate must return. ClientBase exposes that array as e.Results in the
        /// completion callback.
        /// </summary>
        private object[] OnEndSetVideoAnalyticsConfiguration(System.IAsyncResult result) {
            SetVideoAnalyticsConfigurationResponse retVal = this.EndSetVideoAnalyticsConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Invoked through the SendOrPostCallback that ClientBase posts when the operation ends. If
        /// nobody has subscribed to SetVideoAnalyticsConfigurationCompleted, the results, the error
        /// and the cancellation flag all go unobserved.
        /// </summary>
        private void OnSetVideoAnalyticsConfigurationCompleted(object state) {
            // Without this check, raising an event with no subscribers would throw a
            // NullReferenceException inside the completion callback.
            if ((this.SetVideoAnalyticsConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied into the typed args. A
                // subscriber must inspect Error and Cancelled itself, because a failed call still
                // arrives here rather than throwing.
                this.SetVideoAnalyticsConfigurationCompleted(this, new SetVideoAnalyticsConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Overload with a null userState, for callers that start at most one such call at a time
        /// or do not need to correlate completions.
        /// </summary>
        public void SetVideoAnalyticsConfigurationAsync(SetVideoAnalyticsConfigurationRequest request) {
            this.SetVideoAnalyticsConfigurationAsync(request, null);
        }
        
        /// <summary>
        /// Lazily builds and caches the begin, end and completion delegates, then starts the call
        /// through InvokeAsync. The method returns before the device answers; the result arrives
        /// only through SetVideoAnalyticsConfigurationCompleted.
        /// </summary>
        public void SetVideoAnalyticsConfigurationAsync(SetVideoAnalyticsConfigurationRequest request, object userState) {
            if ((this.onBeginSetVideoAnalyticsConfigurationDelegate == null)) {
                this.onBeginSetVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetVideoAnalyticsConfiguration);
            }
            if ((this.onEndSetVideoAnalyticsConfigurationDelegate == null)) {
                this.onEndSetVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetVideoAnalyticsConfiguration);
            }
            if ((this.onSetVideoAnalyticsConfigurationCompletedDelegate == null)) {
                this.onSetVideoAnalyticsConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVideoAnalyticsConfigurationCompleted);
            }
            // The one-element array puts the request where OnBeginSetVideoAnalyticsConfiguration
            // reads it, at inValues[0].
            base.InvokeAsync(this.onBeginSetVideoAnalyticsConfigurationDelegate, new object[] {
                        request}, this.onEndSetVideoAnalyticsConfigurationDelegate, this.onSetVideoAnalyticsConfigurationCompletedDelegate, userState);
        }

        /// <summary>
        /// Synchronous metadata configuration update. The calling thread waits for the channel's
        /// reply, and faults surface as exceptions here.
        /// </summary>
        public SetMetadataConfigurationResponse SetMetadataConfiguration(SetMetadataConfigurationRequest request) {
            return base.Channel.SetMetadataConfiguration(request);
        }
        
        /// <summary>
        /// Starts the metadata configuration update without blocking. The callback fires when the
        /// channel completes, and asyncState is echoed on the IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginSetMetadataConfiguration(SetMetadataConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetMetadataConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Completes a BeginSetMetadataConfiguration call and returns its response, or throws the
        /// error the operation produced.
        /// </summary>
        public SetMetadataConfigurationResponse EndSetMetadataConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetMetadataConfiguration(result);
        }
        
        /// <summary>
        /// Unpacks the request that SetMetadataConfigurationAsync stored at inValues[0] and starts
        /// the Begin/End call with ClientBase's callback and state.
        /// </summary>
        private System.IAsyncResult OnBeginSetMetadataConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetMetadataConfigurationRequest request = ((SetMetadataConfigurationRequest)(inValues[0]));
            return this.BeginSetMetadataConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Turns the typed response into the object array that ClientBase later delivers as
        /// e.Results.
        /// </summary>
        private object[] OnEndSetMetadataConfiguration(System.IAsyncResult result) {
            SetMetadataConfigurationResponse retVal = this.EndSetMetadataConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Bridges ClientBase's untyped completion state to the SetMetadataConfigurationCompleted
        /// event. With no subscriber, the outcome is discarded.
        /// </summary>
        private void OnSetMetadataConfigurationCompleted(object state) {
            if ((this.SetMetadataConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // UserState here is the same object passed to SetMetadataConfigurationAsync, or
                // null when the one-argument overload was used.
                this.SetMetadataConfigurationCompleted(this, new SetMetadataConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience overload that supplies a null userState.
        /// </summary>
        public void SetMetadataConfigurationAsync(SetMetadataConfigurationRequest request) {
            this.SetMetadataConfigurationAsync(request, null);
        }
        
        /// <summary>
        /// The cached delegates are shared by every SetMetadataConfigurationAsync call on this
        /// client instance. Only the request and userState differ between calls.
        /// </summary>
        public void SetMetadataConfigurationAsync(SetMetadataConfigurationRequest request, object userState) {
            if ((this.onBeginSetMetadataConfigurationDelegate == null)) {
                this.onBeginSetMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetMetadataConfiguration);
            }
            if ((this.onEndSetMetadataConfigurationDelegate == null)) {
                this.onEndSetMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetMetadataConfiguration);
            }
            if ((this.onSetMetadataConfigurationCompletedDelegate == null)) {
                this.onSetMetadataConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetMetadataConfigurationCompleted);
            }
            // Hands the begin delegate, the packed request, the end delegate and the completion
            // callback to ClientBase, which drives the rest of the sequence.
            base.InvokeAsync(this.onBeginSetMetadataConfigurationDelegate, new object[] {
                        request}, this.onEndSetMetadataConfigurationDelegate, this.onSetMetadataConfigurationCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking audio output configuration update that returns the channel's response as-is.
        /// </summary>
        public SetAudioOutputConfigurationResponse SetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request) {
            return base.Channel.SetAudioOutputConfiguration(request);
        }
        
        /// <summary>
        /// Non-blocking start of the audio output configuration update. Pair it with
        /// EndSetAudioOutputConfiguration using the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginSetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAudioOutputConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the response for the given IAsyncResult, or rethrows the failure raised during
        /// the operation.
        /// </summary>
        public SetAudioOutputConfigurationResponse EndSetAudioOutputConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetAudioOutputConfiguration(result);
        }
        
        /// <summary>
        /// The cast relies on SetAudioOutputConfigurationAsync having placed a
        /// SetAudioOutputConfigurationRequest at index 0; nothing else is read from inValues.
        /// </summary>
        private System.IAsyncResult OnBeginSetAudioOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetAudioOutputConfigurationRequest request = ((SetAudioOutputConfigurationRequest)(inValues[0]));
            return this.BeginSetAudioOutputConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// A single-element result array: index 0 holds the SetAudioOutputConfigurationResponse.
        /// </summary>
        private object[] OnEndSetAudioOutputConfiguration(System.IAsyncResult result) {
            SetAudioOutputConfigurationResponse retVal = this.EndSetAudioOutputConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises SetAudioOutputConfigurationCompleted only when a handler is attached. Otherwise
        /// the callback ends without any effect.
        /// </summary>
        private void OnSetAudioOutputConfigurationCompleted(object state) {
            if ((this.SetAudioOutputConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAudioOutputConfigurationCompleted(this, new SetAudioOutputConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the asynchronous call with no user state.
        /// </summary>
        public void SetAudioOutputConfigurationAsync(SetAudioOutputConfigurationRequest request) {
            this.SetAudioOutputConfigurationAsync(request, null);
        }
        
        /// <summary>
        /// Same lazy-delegate pattern as the other Async methods: the fields stay null until the
        /// first call, then keep their delegates for the life of the client.
        /// </summary>
        public void SetAudioOutputConfigurationAsync(SetAudioOutputConfigurationRequest request, object userState) {
            if ((this.onBeginSetAudioOutputConfigurationDelegate == null)) {
                this.onBeginSetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetAudioOutputConfiguration);
            }
            if ((this.onEndSetAudioOutputConfigurationDelegate == null)) {
                this.onEndSetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetAudioOutputConfiguration);
            }
            if ((this.onSetAudioOutputConfigurationCompletedDelegate == null)) {
                this.onSetAudioOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAudioOutputConfigurationCompleted);
            }
            // The completion delegate passed last is what eventually raises
            // SetAudioOutputConfigurationCompleted with the given userState.
            base.InvokeAsync(this.onBeginSetAudioOutputConfigurationDelegate, new object[] {
                        request}, this.onEndSetAudioOutputConfigurationDelegate, this.onSetAudioOutputConfigurationCompletedDelegate, userState);
        }

        /// <summary>
        /// Synchronous audio decoder configuration update routed straight to the channel.
        /// </summary>
        public SetAudioDecoderConfigurationResponse SetAudioDecoderConfiguration(SetAudioDecoderConfigurationRequest request) {
            return base.Channel.SetAudioDecoderConfiguration(request);
        }
        
        /// <summary>
        /// Begins the audio decoder configuration update. The callback and asyncState belong to the
        /// caller and are not inspected here.
        /// </summary>
        public System.IAsyncResult BeginSetAudioDecoderConfiguration(SetAudioDecoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAudioDecoderConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the audio decoder configuration update started by
        /// BeginSetAudioDecoderConfiguration.
        /// </summary>
        public SetAudioDecoderConfigurationResponse EndSetAudioDecoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndSetAudioDecoderConfiguration(result);
        }
        
        /// <summary>
        /// Adapter from ClientBase's object-array calling convention to the typed
        /// BeginSetAudioDecoderConfiguration.
        /// </summary>
        private System.IAsyncResult OnBeginSetAudioDecoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetAudioDecoderConfigurationRequest request = ((SetAudioDecoderConfigurationRequest)(inValues[0]));
            return this.BeginSetAudioDecoderConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Adapter from the typed response back to the object array ClientBase expects.
        /// </summary>
        private object[] OnEndSetAudioDecoderConfiguration(System.IAsyncResult result) {
            SetAudioDecoderConfigurationResponse retVal = this.EndSetAudioDecoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Casts the posted state to InvokeAsyncCompletedEventArgs. This cast holds because the
        /// state comes from ClientBase's InvokeAsync completion.
        /// </summary>
        private void OnSetAudioDecoderConfigurationCompleted(object state) {
            if ((this.SetAudioDecoderConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.SetAudioDecoderConfigurationCompleted(this, new SetAudioDecoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload.
        /// </summary>
        public void SetAudioDecoderConfigurationAsync(SetAudioDecoderConfigurationRequest request) {
            this.SetAudioDecoderConfigurationAsync(request, null);
        }
        
        /// <summary>
        /// After the three delegates exist, each further call only packs the request and calls
        /// InvokeAsync.
        /// </summary>
        public void SetAudioDecoderConfigurationAsync(SetAudioDecoderConfigurationRequest request, object userState) {
            if ((this.onBeginSetAudioDecoderConfigurationDelegate == null)) {
                this.onBeginSetAudioDecoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetAudioDecoderConfiguration);
            }
            if ((this.onEndSetAudioDecoderConfigurationDelegate == null)) {
                this.onEndSetAudioDecoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetAudioDecoderConfiguration);
            }
            if ((this.onSetAudioDecoderConfigurationCompletedDelegate == null)) {
                this.onSetAudioDecoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAudioDecoderConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetAudioDecoderConfigurationDelegate, new object[] {
                        request}, this.onEndSetAudioDecoderConfigurationDelegate, this.onSetAudioDecoderConfigurationCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking query for video source configuration options; the response carries whatever the
        /// device reports.
        /// </summary>
        public GetVideoSourceConfigurationOptionsResponse GetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request) {
            return base.Channel.GetVideoSourceConfigurationOptions(request);
        }
        
        /// <summary>
        /// Asynchronous start of the video source options query, passing the caller's callback and
        /// state through.
        /// </summary>
        public System.IAsyncResult BeginGetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSourceConfigurationOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the video source options query, returning the response or throwing its error.
        /// </summary>
        public GetVideoSourceConfigurationOptionsResponse EndGetVideoSourceConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSourceConfigurationOptions(result);
        }
        
        /// <summary>
        /// Reads the GetVideoSourceConfigurationOptionsRequest from inValues[0]; an empty array
        /// would throw IndexOutOfRangeException here.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoSourceConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetVideoSourceConfigurationOptionsRequest request = ((GetVideoSourceConfigurationOptionsRequest)(inValues[0]));
            return this.BeginGetVideoSourceConfigurationOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the options response so it can travel through ClientBase as e.Results.
        /// </summary>
        private object[] OnEndGetVideoSourceConfigurationOptions(System.IAsyncResult result) {
            GetVideoSourceConfigurationOptionsResponse retVal = this.EndGetVideoSourceConfigurationOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Delivers the options query outcome to GetVideoSourceConfigurationOptionsCompleted
        /// subscribers, including errors and cancellation.
        /// </summary>
        private void OnGetVideoSourceConfigurationOptionsCompleted(object state) {
            if ((this.GetVideoSourceConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoSourceConfigurationOptionsCompleted(this, new GetVideoSourceConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the options query with a null userState.
        /// </summary>
        public void GetVideoSourceConfigurationOptionsAsync(GetVideoSourceConfigurationOptionsRequest request) {
            this.GetVideoSourceConfigurationOptionsAsync(request, null);
        }
        
        /// <summary>
        /// Caches the begin, end and completion delegates on first use, then dispatches through
        /// InvokeAsync, so the result is reported by event rather than returned.
        /// </summary>
        public void GetVideoSourceConfigurationOptionsAsync(GetVideoSourceConfigurationOptionsRequest request, object userState) {
            if ((this.onBeginGetVideoSourceConfigurationOptionsDelegate == null)) {
                this.onBeginGetVideoSourceConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoSourceConfigurationOptions);
            }
            if ((this.onEndGetVideoSourceConfigurationOptionsDelegate == null)) {
                this.onEndGetVideoSourceConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoSourceConfigurationOptions);
            }
            if ((this.onGetVideoSourceConfigurationOptionsCompletedDelegate == null)) {
                this.onGetVideoSourceConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourceConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoSourceConfigurationOptionsDelegate, new object[] {
                        request}, this.onEndGetVideoSourceConfigurationOptionsDelegate, this.onGetVideoSourceConfigurationOptionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking query for video encoder configuration options.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsResponse GetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request) {
            return base.Channel.GetVideoEncoderConfigurationOptions(request);
        }
        
        /// <summary>
        /// Starts the video encoder options query without waiting; the returned IAsyncResult must
        /// go to EndGetVideoEncoderConfigurationOptions.
        /// </summary>
        public System.IAsyncResult BeginGetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoEncoderConfigurationOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Collects the video encoder options response for a finished or pending Begin call.
        /// </summary>
        public GetVideoEncoderConfigurationOptionsResponse EndGetVideoEncoderConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetVideoEncoderConfigurationOptions(result);
        }
        
        /// <summary>
        /// Unpacks the request at index 0, put there by GetVideoEncoderConfigurationOptionsAsync,
        /// and begins the channel call.
        /// </summary>
        private System.IAsyncResult OnBeginGetVideoEncoderConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetVideoEncoderConfigurationOptionsRequest request = ((GetVideoEncoderConfigurationOptionsRequest)(inValues[0]));
            return this.BeginGetVideoEncoderConfigurationOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Returns the response as the sole element of the result array.
        /// </summary>
        private object[] OnEndGetVideoEncoderConfigurationOptions(System.IAsyncResult result) {
            GetVideoEncoderConfigurationOptionsResponse retVal = this.EndGetVideoEncoderConfigurationOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Turns the ClientBase completion into GetVideoEncoderConfigurationOptionsCompleted. A
        /// missing subscriber means the response is never read.
        /// </summary>
        private void OnGetVideoEncoderConfigurationOptionsCompleted(object state) {
            if ((this.GetVideoEncoderConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetVideoEncoderConfigurationOptionsCompleted(this, new GetVideoEncoderConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Convenience form without user state.
        /// </summary>
        public void GetVideoEncoderConfigurationOptionsAsync(GetVideoEncoderConfigurationOptionsRequest request) {
            this.GetVideoEncoderConfigurationOptionsAsync(request, null);
        }
        
        /// <summary>
        /// Lazy delegate setup followed by InvokeAsync. Overlapping calls share the cached
        /// delegates and differ only by request and userState.
        /// </summary>
        public void GetVideoEncoderConfigurationOptionsAsync(GetVideoEncoderConfigurationOptionsRequest request, object userState) {
            if ((this.onBeginGetVideoEncoderConfigurationOptionsDelegate == null)) {
                this.onBeginGetVideoEncoderConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoEncoderConfigurationOptions);
            }
            if ((this.onEndGetVideoEncoderConfigurationOptionsDelegate == null)) {
                this.onEndGetVideoEncoderConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoEncoderConfigurationOptions);
            }
            if ((this.onGetVideoEncoderConfigurationOptionsCompletedDelegate == null)) {
                this.onGetVideoEncoderConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoEncoderConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoEncoderConfigurationOptionsDelegate, new object[] {
                        request}, this.onEndGetVideoEncoderConfigurationOptionsDelegate, this.onGetVideoEncoderConfigurationOptionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking query for audio source configuration options.
        /// </summary>
        public GetAudioSourceConfigurationOptionsResponse GetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request) {
            return base.Channel.GetAudioSourceConfigurationOptions(request);
        }
        
        /// <summary>
        /// Begins the audio source options query on the channel.
        /// </summary>
        public System.IAsyncResult BeginGetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioSourceConfigurationOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Ends the audio source options query and returns its response.
        /// </summary>
        public GetAudioSourceConfigurationOptionsResponse EndGetAudioSourceConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSourceConfigurationOptions(result);
        }
        
        /// <summary>
        /// Casts inValues[0] back to the typed request; it relies on the layout
        /// GetAudioSourceConfigurationOptionsAsync builds.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioSourceConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioSourceConfigurationOptionsRequest request = ((GetAudioSourceConfigurationOptionsRequest)(inValues[0]));
            return this.BeginGetAudioSourceConfigurationOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Packs the typed response into the single-slot array ClientBase passes on as results.
        /// </summary>
        private object[] OnEndGetAudioSourceConfigurationOptions(System.IAsyncResult result) {
            GetAudioSourceConfigurationOptionsResponse retVal = this.EndGetAudioSourceConfigurationOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises GetAudioSourceConfigurationOptionsCompleted with the results, error, cancellation
        /// flag and user state copied from ClientBase's args.
        /// </summary>
        private void OnGetAudioSourceConfigurationOptionsCompleted(object state) {
            if ((this.GetAudioSourceConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioSourceConfigurationOptionsCompleted(this, new GetAudioSourceConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Starts the query with userState set to null.
        /// </summary>
        public void GetAudioSourceConfigurationOptionsAsync(GetAudioSourceConfigurationOptionsRequest request) {
            this.GetAudioSourceConfigurationOptionsAsync(request, null);
        }
        
        /// <summary>
        /// Creates the three delegates once per client instance, then starts the event-based call.
        /// </summary>
        public void GetAudioSourceConfigurationOptionsAsync(GetAudioSourceConfigurationOptionsRequest request, object userState) {
            if ((this.onBeginGetAudioSourceConfigurationOptionsDelegate == null)) {
                this.onBeginGetAudioSourceConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioSourceConfigurationOptions);
            }
            if ((this.onEndGetAudioSourceConfigurationOptionsDelegate == null)) {
                this.onEndGetAudioSourceConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioSourceConfigurationOptions);
            }
            if ((this.onGetAudioSourceConfigurationOptionsCompletedDelegate == null)) {
                this.onGetAudioSourceConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourceConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioSourceConfigurationOptionsDelegate, new object[] {
                        request}, this.onEndGetAudioSourceConfigurationOptionsDelegate, this.onGetAudioSourceConfigurationOptionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking query for audio encoder configuration options.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsResponse GetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request) {
            return base.Channel.GetAudioEncoderConfigurationOptions(request);
        }
        
        /// <summary>
        /// Begins the audio encoder options query and hands back the channel's IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioEncoderConfigurationOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Finishes the audio encoder options query started by
        /// BeginGetAudioEncoderConfigurationOptions.
        /// </summary>
        public GetAudioEncoderConfigurationOptionsResponse EndGetAudioEncoderConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetAudioEncoderConfigurationOptions(result);
        }
        
        /// <summary>
        /// Adapter that unpacks the request from index 0 and calls the typed Begin method.
        /// </summary>
        private System.IAsyncResult OnBeginGetAudioEncoderConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioEncoderConfigurationOptionsRequest request = ((GetAudioEncoderConfigurationOptionsRequest)(inValues[0]));
            return this.BeginGetAudioEncoderConfigurationOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Adapter that wraps the typed End result for ClientBase.
        /// </summary>
        private object[] OnEndGetAudioEncoderConfigurationOptions(System.IAsyncResult result) {
            GetAudioEncoderConfigurationOptionsResponse retVal = this.EndGetAudioEncoderConfigurationOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Only raises GetAudioEncoderConfigurationOptionsCompleted when something is attached;
        /// otherwise the completion is dropped.
        /// </summary>
        private void OnGetAudioEncoderConfigurationOptionsCompleted(object state) {
            if ((this.GetAudioEncoderConfigurationOptionsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetAudioEncoderConfigurationOptionsCompleted(this, new GetAudioEncoderConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Null userState overload of the event-based query.
        /// </summary>
        public void GetAudioEncoderConfigurationOptionsAsync(GetAudioEncoderConfigurationOptionsRequest request) {
            this.GetAudioEncoderConfigurationOptionsAsync(request, null);
        }
        
        /// <summary>
        /// Lazily caches the begin, end and completion delegates, then calls InvokeAsync with the
        /// packed request and userState.
        /// </summary>
        public void GetAudioEncoderConfigurationOptionsAsync(GetAudioEncoderConfigurationOptionsRequest request, object userState) {
            if ((this.onBeginGetAudioEncoderConfigurationOptionsDelegate == null)) {
                this.onBeginGetAudioEncoderConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioEncoderConfigurationOptions);
            }
            if ((this.onEndGetAudioEncoderConfigurationOptionsDelegate == null)) {
                this.onEndGetAudioEncoderConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioEncoderConfigurationOptions);
            }
            if ((this.onGetAudioEncoderConfigurationOptionsCompletedDelegate == null)) {
                this.onGetAudioEncoderConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioEncoderConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioEncoderConfigurationOptionsDelegate, new object[] {
                        request}, this.onEndGetAudioEncoderConfigurationOptionsDelegate, this.onGetAudioEncoderConfigurationOptionsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking query for metadata configuration options.
        /// </summary>
        public GetMetadataConfigurationOptionsResponse GetMetadataConfigurationOptions(GetMetadataConfigurationOptionsRequest request) {
            return base.Channel.GetMetadataConfigurationOptions(request);
        }
        
        /// <summary>
        /// Starts the metadata options query asynchronously, passing callback and state through.
        /// </summary>
        public System.IAsyncResult BeginGetMetadataConfigurationOptions(GetMetadataConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMetadataConfigurationOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Completes the metadata options query and returns its response.
        /// </summary>
        public GetMetadataConfigurationOptionsResponse EndGetMetadataConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetMetadataConfigurationOptions(result);
        }
        
        /// <summary>
        /// Unpacks the GetMetadataConfigurationOptionsRequest stored at inValues[0].
        /// </summary>
        private System.IAsyncResult OnBeginGetMetadataConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetMetadataConfigurationOptionsRequest request = ((GetMetadataConfigurationOptionsRequest)(inValues[0]));
            return this.BeginGetMetadataConfigurationOptions(request, callback, asyncState);
        }
        
        /// <summary>
        /// Wraps the metadata options response into a one-element result array.
        /// </summary>
        private object[] OnEndGetMetadataConfigurationOptions(System.IAsyncResult result) {
            GetMetadataConfigurationOptionsResponse retVal = this.EndGetMetadataConfigurationOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raises the delegate held in metadataConfigurationOptionsHandler rather than a
        /// GetMetadataConfigurationOptionsCompleted member. A handler reaches this completion only
        /// if it is stored in that field.
        /// </summary>
        private void OnGetMetadataConfigurationOptionsCompleted(object state) {
            if ((this.metadataConfigurationOptionsHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.metadataConfigurationOptionsHandler(this, new GetMetadataConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <summary>
        /// Forwards to the two-argument overload with a null userState.
        /// </summary>
        public void GetMetadataConfigurationOptionsAsync(GetMetadataConfigurationOptionsRequest request) {
            this.GetMetadataConfigurationOptionsAsync(request, null);
        }
    }
}
