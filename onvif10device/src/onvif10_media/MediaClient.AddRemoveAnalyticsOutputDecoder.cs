/*
 * Exposes a group of Media service operations on a WCF client in three call styles: blocking
 * calls, Begin/End pairs, and event-based Async methods. Blocking and Begin/End methods forward
 * directly to base.Channel, the typed proxy that ClientBase builds. Each XxxAsync method creates
 * three delegates on first use and passes them to ClientBase.InvokeAsync. InvokeAsync calls
 * OnBeginXxx with the packed request, then OnEndXxx to wrap the reply in an object array, then
 * posts OnXxxCompleted through the synchronization context captured when the call started. That
 * completion step copies results, error, cancel flag and user state into operation-specific event
 * args, and raises the matching handler field only when a subscriber is attached. The cached
 * delegate fields and handler fields are the only state shared between calls.
 */
namespace onvif10_media {
    using System;
    
    
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {
        
        /// <summary>
        /// Runs as the SendOrPostCallback that InvokeAsync posts once RemovePTZConfiguration
        /// finishes. When no handler is attached, the outcome is discarded silently, and that
        /// includes any error.
        /// </summary>
        private void OnRemovePTZConfigurationCompleted(object state) {
            if ((this.removePtzConfigurationCompletedHandler != null)) {
                // The cast holds because ClientBase passes its own InvokeAsyncCompletedEventArgs
                // as the posted state. Calling this method directly with any other object would
                // throw InvalidCastException.
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // Results, Error, Cancelled and UserState are copied unchanged. Subscribers can
                // then tell a failed call (Error is non-null) from a reply, and match it to the
                // userState given to the Async call.
                this.removePtzConfigurationCompletedHandler(this, new RemovePTZConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RemovePTZConfigurationAsync(RemovePTZConfigurationRequest request) {
            // Passes null as userState. Completions of overlapping calls made through this
            // overload therefore cannot be told apart by UserState.
            this.RemovePTZConfigurationAsync(request, null);
        }
        
        /// <remarks/>
        public void RemovePTZConfigurationAsync(RemovePTZConfigurationRequest request, object userState) {
            // The three delegates are built on the first Async call and reused afterward. Later
            // calls allocate only the one-element argument array.
            if ((this.onBeginRemovePTZConfigurationDelegate == null)) {
                this.onBeginRemovePTZConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemovePTZConfiguration);
            }
            if ((this.onEndRemovePTZConfigurationDelegate == null)) {
                this.onEndRemovePTZConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemovePTZConfiguration);
            }
            if ((this.onRemovePTZConfigurationCompletedDelegate == null)) {
                // Wrapping the completion as a SendOrPostCallback lets ClientBase deliver it
                // through the SynchronizationContext that was current at call time. In a UI app,
                // for example, handlers run on the UI thread.
                this.onRemovePTZConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemovePTZConfigurationCompleted);
            }
            // The one-element array arrives as inValues in OnBeginRemovePTZConfiguration, so the
            // request must stay at index 0. InvokeAsync returns at once, and the reply is seen
            // only through the completed handler.
            base.InvokeAsync(this.onBeginRemovePTZConfigurationDelegate, new object[] {
                        request}, this.onEndRemovePTZConfigurationDelegate, this.onRemovePTZConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public AddVideoAnalyticsConfigurationResponse AddVideoAnalyticsConfiguration(AddVideoAnalyticsConfigurationRequest request) {
            // Blocks the calling thread until the service replies. Transport failures and SOAP
            // faults come back as exceptions thrown by the channel, not as a return value.
            return base.Channel.AddVideoAnalyticsConfiguration(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddVideoAnalyticsConfiguration(AddVideoAnalyticsConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts the call and returns without waiting. The callback runs when the reply is
            // ready, and asyncState comes back on the returned IAsyncResult's AsyncState.
            return base.Channel.BeginAddVideoAnalyticsConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        public AddVideoAnalyticsConfigurationResponse EndAddVideoAnalyticsConfiguration(System.IAsyncResult result) {
            // Must be given the IAsyncResult returned by BeginAddVideoAnalyticsConfiguration. It
            // blocks if the call is still running and rethrows any failure from the call.
            return base.Channel.EndAddVideoAnalyticsConfiguration(result);
        }
        
        /// <summary>
        /// Adapter that fits ClientBase's BeginOperationDelegate signature. It unpacks the request
        /// that the Async method placed at index 0 and forwards the callback and state that
        /// ClientBase supplies.
        /// </summary>
        private System.IAsyncResult OnBeginAddVideoAnalyticsConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // A null request packed by the caller passes through this cast unchanged and is handed
            // to the channel as null.
            AddVideoAnalyticsConfigurationRequest request = ((AddVideoAnalyticsConfigurationRequest)(inValues[0]));
            return this.BeginAddVideoAnalyticsConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Adapter for EndOperationDelegate, which ClientBase calls after the Begin callback fires.
        /// The array it returns becomes Results on the completed args. If
        /// EndAddVideoAnalyticsConfiguration throws, ClientBase reports the exception through Error
        /// instead of letting it reach the caller.
        /// </summary>
        private object[] OnEndAddVideoAnalyticsConfiguration(System.IAsyncResult result) {
            AddVideoAnalyticsConfigurationResponse retVal = this.EndAddVideoAnalyticsConfiguration(result);
            // Wraps the response in a one-element array because the end delegate must return
            // object[]. Index 0 is where the completed args receive the response.
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Raised on the context captured when AddVideoAnalyticsConfigurationAsync was called, not
        /// on the thread that completed the network request.
        /// </summary>
        private void OnAddVideoAnalyticsConfigurationCompleted(object state) {
            if ((this.addVideoAnalyticsConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // The typed args pair the untyped Results array with this operation. Handlers then
                // receive an AddVideoAnalyticsConfigurationCompletedEventArgs instead of raw
                // ClientBase args.
                this.addVideoAnalyticsConfigurationCompletedHandler(this, new AddVideoAnalyticsConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddVideoAnalyticsConfigurationAsync(AddVideoAnalyticsConfigurationRequest request) {
            // Convenience overload that leaves userState null. Prefer the two-argument form when
            // several calls may be pending at once.
            this.AddVideoAnalyticsConfigurationAsync(request, null);
        }
        
        /// <remarks/>
        public void AddVideoAnalyticsConfigurationAsync(AddVideoAnalyticsConfigurationRequest request, object userState) {
            // Checking each delegate field for null keeps one delegate instance per operation for
            // the client's lifetime.
            if ((this.onBeginAddVideoAnalyticsConfigurationDelegate == null)) {
                this.onBeginAddVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddVideoAnalyticsConfiguration);
            }
            if ((this.onEndAddVideoAnalyticsConfigurationDelegate == null)) {
                this.onEndAddVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddVideoAnalyticsConfiguration);
            }
            if ((this.onAddVideoAnalyticsConfigurationCompletedDelegate == null)) {
                this.onAddVideoAnalyticsConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddVideoAnalyticsConfigurationCompleted);
            }
            // Worked trace with userState 5: inValues is {request}. OnBegin then reads
            // inValues[0], and OnEnd returns {response}. The handler finally sees Results =
            // {response} and UserState = 5.
            base.InvokeAsync(this.onBeginAddVideoAnalyticsConfigurationDelegate, new object[] {
                        request}, this.onEndAddVideoAnalyticsConfigurationDelegate, this.onAddVideoAnalyticsConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public RemoveVideoAnalyticsConfigurationResponse RemoveVideoAnalyticsConfiguration(RemoveVideoAnalyticsConfigurationRequest request) {
            // Synchronous remove. It returns only after the response message arrives or the
            // channel throws.
            return base.Channel.RemoveVideoAnalyticsConfiguration(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveVideoAnalyticsConfiguration(RemoveVideoAnalyticsConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            // Begin half of the asynchronous-programming pattern. Every call should be matched by
            // exactly one EndRemoveVideoAnalyticsConfiguration with the result it returns.
            return base.Channel.BeginRemoveVideoAnalyticsConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        public RemoveVideoAnalyticsConfigurationResponse EndRemoveVideoAnalyticsConfiguration(System.IAsyncResult result) {
            // Collects the typed response and rethrows any fault raised during the call.
            return base.Channel.EndRemoveVideoAnalyticsConfiguration(result);
        }
        
        /// <summary>
        /// Called by ClientBase, not by user code. inValues is the array built in
        /// RemoveVideoAnalyticsConfigurationAsync.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveVideoAnalyticsConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoveVideoAnalyticsConfigurationRequest request = ((RemoveVideoAnalyticsConfigurationRequest)(inValues[0]));
            return this.BeginRemoveVideoAnalyticsConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Runs inside ClientBase's completion path. Whatever it returns or throws is carried to
        /// OnRemoveVideoAnalyticsConfigurationCompleted through the completed args.
        /// </summary>
        private object[] OnEndRemoveVideoAnalyticsConfiguration(System.IAsyncResult result) {
            RemoveVideoAnalyticsConfigurationResponse retVal = this.EndRemoveVideoAnalyticsConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Null check means a call whose handler was never attached still runs to completion on the
        /// service, but nothing observes the reply.
        /// </summary>
        private void OnRemoveVideoAnalyticsConfigurationCompleted(object state) {
            if ((this.removeVideoAnalyticsConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // Cancelled comes from ClientBase's own args, and this method passes it through
                // without inspecting it.
                this.removeVideoAnalyticsConfigurationCompletedHandler(this, new RemoveVideoAnalyticsConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RemoveVideoAnalyticsConfigurationAsync(RemoveVideoAnalyticsConfigurationRequest request) {
            // Delegates to the userState overload with null, so the delegate caching below is
            // shared by both overloads.
            this.RemoveVideoAnalyticsConfigurationAsync(request, null);
        }
        
        /// <remarks/>
        public void RemoveVideoAnalyticsConfigurationAsync(RemoveVideoAnalyticsConfigurationRequest request, object userState) {
            // Begin, End and Completed delegates are cached in separate fields. The same trio is
            // reused by every call of this operation on this client instance.
            if ((this.onBeginRemoveVideoAnalyticsConfigurationDelegate == null)) {
                this.onBeginRemoveVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemoveVideoAnalyticsConfiguration);
            }
            if ((this.onEndRemoveVideoAnalyticsConfigurationDelegate == null)) {
                this.onEndRemoveVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemoveVideoAnalyticsConfiguration);
            }
            if ((this.onRemoveVideoAnalyticsConfigurationCompletedDelegate == null)) {
                this.onRemoveVideoAnalyticsConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveVideoAnalyticsConfigurationCompleted);
            }
            // After this line, control returns to the caller while the request is in flight. The
            // result arrives only through removeVideoAnalyticsConfigurationCompletedHandler.
            base.InvokeAsync(this.onBeginRemoveVideoAnalyticsConfigurationDelegate, new object[] {
                        request}, this.onEndRemoveVideoAnalyticsConfigurationDelegate, this.onRemoveVideoAnalyticsConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public AddMetadataConfigurationResponse AddMetadataConfiguration(AddMetadataConfigurationRequest request) {
            // Blocking call; the caller's thread waits for the full round trip to the service.
            return base.Channel.AddMetadataConfiguration(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddMetadataConfiguration(AddMetadataConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            // Returns immediately. The returned IAsyncResult is the token that
            // EndAddMetadataConfiguration needs later.
            return base.Channel.BeginAddMetadataConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        public AddMetadataConfigurationResponse EndAddMetadataConfiguration(System.IAsyncResult result) {
            // Ends the call started by BeginAddMetadataConfiguration. Passing an IAsyncResult from
            // another operation is outside the Begin/End contract.
            return base.Channel.EndAddMetadataConfiguration(result);
        }
        
        /// <summary>
        /// The cast fixes the element type at index 0. The Async method below always puts an
        /// AddMetadataConfigurationRequest there.
        /// </summary>
        private System.IAsyncResult OnBeginAddMetadataConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddMetadataConfigurationRequest request = ((AddMetadataConfigurationRequest)(inValues[0]));
            return this.BeginAddMetadataConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Its result array has exactly one element, the response object, which the completed args
        /// receive as Results.
        /// </summary>
        private object[] OnEndAddMetadataConfiguration(System.IAsyncResult result) {
            AddMetadataConfigurationResponse retVal = this.EndAddMetadataConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Executes through the posted SendOrPostCallback. Without a captured context, ClientBase
        /// runs it on a thread-pool thread instead.
        /// </summary>
        private void OnAddMetadataConfigurationCompleted(object state) {
            if ((this.addMetadataConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // UserState lets a subscriber match this completion to the call that started it
                // when several AddMetadataConfigurationAsync calls overlap.
                this.addMetadataConfigurationCompletedHandler(this, new AddMetadataConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddMetadataConfigurationAsync(AddMetadataConfigurationRequest request) {
            // Shorthand for AddMetadataConfigurationAsync(request, null).
            this.AddMetadataConfigurationAsync(request, null);
        }
        
        /// <remarks/>
        public void AddMetadataConfigurationAsync(AddMetadataConfigurationRequest request, object userState) {
            // Delegates are created on first use so clients that never call this Async method
            // never allocate them.
            if ((this.onBeginAddMetadataConfigurationDelegate == null)) {
                this.onBeginAddMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddMetadataConfiguration);
            }
            if ((this.onEndAddMetadataConfigurationDelegate == null)) {
                this.onEndAddMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddMetadataConfiguration);
            }
            if ((this.onAddMetadataConfigurationCompletedDelegate == null)) {
                this.onAddMetadataConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddMetadataConfigurationCompleted);
            }
            // Hands the begin/end adapters, the completion callback and userState to ClientBase.
            // ClientBase tracks the operation and sequences the three steps.
            base.InvokeAsync(this.onBeginAddMetadataConfigurationDelegate, new object[] {
                        request}, this.onEndAddMetadataConfigurationDelegate, this.onAddMetadataConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public RemoveMetadataConfigurationResponse RemoveMetadataConfiguration(RemoveMetadataConfigurationRequest request) {
            // Sends RemoveMetadataConfiguration and waits for the matching response.
            return base.Channel.RemoveMetadataConfiguration(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveMetadataConfiguration(RemoveMetadataConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            // Thin pass-through to the channel's asynchronous begin method with the caller's
            // callback and state untouched.
            return base.Channel.BeginRemoveMetadataConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        public RemoveMetadataConfigurationResponse EndRemoveMetadataConfiguration(System.IAsyncResult result) {
            // Completes the pending call. It blocks until the response is in, if it is not yet.
            return base.Channel.EndRemoveMetadataConfiguration(result);
        }
        
        /// <summary>
        /// Bridges ClientBase's object[]-based delegate to the strongly typed Begin method.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveMetadataConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoveMetadataConfigurationRequest request = ((RemoveMetadataConfigurationRequest)(inValues[0]));
            return this.BeginRemoveMetadataConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Any exception from EndRemoveMetadataConfiguration propagates to ClientBase, which
        /// records it as the Error of the completed args.
        /// </summary>
        private object[] OnEndRemoveMetadataConfiguration(System.IAsyncResult result) {
            RemoveMetadataConfigurationResponse retVal = this.EndRemoveMetadataConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// The handler is raised only when it is non-null. With no subscriber, a failed remove
        /// leaves no trace in this class.
        /// </summary>
        private void OnRemoveMetadataConfigurationCompleted(object state) {
            if ((this.removeMetadataConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.removeMetadataConfigurationCompletedHandler(this, new RemoveMetadataConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RemoveMetadataConfigurationAsync(RemoveMetadataConfigurationRequest request) {
            // Uses null userState, so the completion handler receives UserState == null.
            this.RemoveMetadataConfigurationAsync(request, null);
        }
        
        /// <remarks/>
        public void RemoveMetadataConfigurationAsync(RemoveMetadataConfigurationRequest request, object userState) {
            // Each call reuses the cached delegates, so only the request array and ClientBase's
            // bookkeeping are allocated per call.
            if ((this.onBeginRemoveMetadataConfigurationDelegate == null)) {
                this.onBeginRemoveMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemoveMetadataConfiguration);
            }
            if ((this.onEndRemoveMetadataConfigurationDelegate == null)) {
                this.onEndRemoveMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemoveMetadataConfiguration);
            }
            if ((this.onRemoveMetadataConfigurationCompletedDelegate == null)) {
                this.onRemoveMetadataConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveMetadataConfigurationCompleted);
            }
            // The request is boxed in an object[] because InvokeAsync takes untyped inputs, and
            // OnBeginRemoveMetadataConfiguration unboxes it.
            base.InvokeAsync(this.onBeginRemoveMetadataConfigurationDelegate, new object[] {
                        request}, this.onEndRemoveMetadataConfigurationDelegate, this.onRemoveMetadataConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public AddAudioOutputConfigurationResponse AddAudioOutputConfiguration(AddAudioOutputConfigurationRequest request) {
            // Direct synchronous forward to the service proxy. No retry or wrapping happens here.
            return base.Channel.AddAudioOutputConfiguration(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddAudioOutputConfiguration(AddAudioOutputConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts AddAudioOutputConfiguration without blocking. callback may run on an I/O
            // thread, not the caller's.
            return base.Channel.BeginAddAudioOutputConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        public AddAudioOutputConfigurationResponse EndAddAudioOutputConfiguration(System.IAsyncResult result) {
            // Pairs with BeginAddAudioOutputConfiguration and yields the typed response, or throws
            // what the call raised.
            return base.Channel.EndAddAudioOutputConfiguration(result);
        }
        
        /// <summary>
        /// Receives exactly the array from AddAudioOutputConfigurationAsync; only element 0 is
        /// read.
        /// </summary>
        private System.IAsyncResult OnBeginAddAudioOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddAudioOutputConfigurationRequest request = ((AddAudioOutputConfigurationRequest)(inValues[0]));
            return this.BeginAddAudioOutputConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Converts the typed response back into the object[] shape that ClientBase expects from an
        /// end delegate.
        /// </summary>
        private object[] OnEndAddAudioOutputConfiguration(System.IAsyncResult result) {
            AddAudioOutputConfigurationResponse retVal = this.EndAddAudioOutputConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Posted back to the starting context once the end step has run, whether it succeeded or
        /// threw.
        /// </summary>
        private void OnAddAudioOutputConfigurationCompleted(object state) {
            if ((this.addAudioOutputConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // Subscribers should check Error before reading results, because a failed call
                // reaches this line too.
                this.addAudioOutputConfigurationCompletedHandler(this, new AddAudioOutputConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddAudioOutputConfigurationAsync(AddAudioOutputConfigurationRequest request) {
            // Forwards with a null userState.
            this.AddAudioOutputConfigurationAsync(request, null);
        }
        
        /// <remarks/>
        public void AddAudioOutputConfigurationAsync(AddAudioOutputConfigurationRequest request, object userState) {
            // Lazily created Begin delegate pointing at OnBeginAddAudioOutputConfiguration.
            if ((this.onBeginAddAudioOutputConfigurationDelegate == null)) {
                this.onBeginAddAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddAudioOutputConfiguration);
            }
            if ((this.onEndAddAudioOutputConfigurationDelegate == null)) {
                this.onEndAddAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddAudioOutputConfiguration);
            }
            if ((this.onAddAudioOutputConfigurationCompletedDelegate == null)) {
                this.onAddAudioOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAudioOutputConfigurationCompleted);
            }
            // Queues the operation through ClientBase; this method never blocks on the network.
            base.InvokeAsync(this.onBeginAddAudioOutputConfigurationDelegate, new object[] {
                        request}, this.onEndAddAudioOutputConfigurationDelegate, this.onAddAudioOutputConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public RemoveAudioOutputConfigurationResponse RemoveAudioOutputConfiguration(RemoveAudioOutputConfigurationRequest request) {
            // Synchronous remove, which waits for the service's reply.
            return base.Channel.RemoveAudioOutputConfiguration(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveAudioOutputConfiguration(RemoveAudioOutputConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            // Async start; asyncState is returned untouched on the IAsyncResult for the callback's
            // use.
            return base.Channel.BeginRemoveAudioOutputConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        public RemoveAudioOutputConfigurationResponse EndRemoveAudioOutputConfiguration(System.IAsyncResult result) {
            // Must be called once per Begin to collect the response and observe any failure.
            return base.Channel.EndRemoveAudioOutputConfiguration(result);
        }
        
        /// <summary>
        /// Begin adapter used only by RemoveAudioOutputConfigurationAsync through the cached
        /// delegate.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveAudioOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoveAudioOutputConfigurationRequest request = ((RemoveAudioOutputConfigurationRequest)(inValues[0]));
            return this.BeginRemoveAudioOutputConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter; its single-element array is the payload handed to the completed event.
        /// </summary>
        private object[] OnEndRemoveAudioOutputConfiguration(System.IAsyncResult result) {
            RemoveAudioOutputConfigurationResponse retVal = this.EndRemoveAudioOutputConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Completion hook for RemoveAudioOutputConfigurationAsync, run through the
        /// SynchronizationContext captured at call time.
        /// </summary>
        private void OnRemoveAudioOutputConfigurationCompleted(object state) {
            if ((this.removeAudioOutputConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // Builds the operation's own args type from ClientBase's generic args before
                // raising the handler.
                this.removeAudioOutputConfigurationCompletedHandler(this, new RemoveAudioOutputConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RemoveAudioOutputConfigurationAsync(RemoveAudioOutputConfigurationRequest request) {
            // Null userState overload.
            this.RemoveAudioOutputConfigurationAsync(request, null);
        }
        
        /// <remarks/>
        public void RemoveAudioOutputConfigurationAsync(RemoveAudioOutputConfigurationRequest request, object userState) {
            // Three null checks build the Begin, End and Completed delegates only on the first
            // call.
            if ((this.onBeginRemoveAudioOutputConfigurationDelegate == null)) {
                this.onBeginRemoveAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemoveAudioOutputConfiguration);
            }
            if ((this.onEndRemoveAudioOutputConfigurationDelegate == null)) {
                this.onEndRemoveAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemoveAudioOutputConfiguration);
            }
            if ((this.onRemoveAudioOutputConfigurationCompletedDelegate == null)) {
                this.onRemoveAudioOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveAudioOutputConfigurationCompleted);
            }
            // From here ClientBase drives the Begin, End and Completed steps in that order.
            base.InvokeAsync(this.onBeginRemoveAudioOutputConfigurationDelegate, new object[] {
                        request}, this.onEndRemoveAudioOutputConfigurationDelegate, this.onRemoveAudioOutputConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public AddAudioDecoderConfigurationResponse AddAudioDecoderConfiguration(AddAudioDecoderConfigurationRequest request) {
            // Blocking add; exceptions from the channel propagate to the caller.
            return base.Channel.AddAudioDecoderConfiguration(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddAudioDecoderConfiguration(AddAudioDecoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            // Non-blocking start that relays the caller's callback and state to the channel.
            return base.Channel.BeginAddAudioDecoderConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        public AddAudioDecoderConfigurationResponse EndAddAudioDecoderConfiguration(System.IAsyncResult result) {
            // Collects the response for the matching Begin call.
            return base.Channel.EndAddAudioDecoderConfiguration(result);
        }
        
        /// <summary>
        /// Casts inValues[0], which AddAudioDecoderConfigurationAsync always fills with the
        /// request.
        /// </summary>
        private System.IAsyncResult OnBeginAddAudioDecoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddAudioDecoderConfigurationRequest request = ((AddAudioDecoderConfigurationRequest)(inValues[0]));
            return this.BeginAddAudioDecoderConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Returns {response}, which becomes Results for
        /// AddAudioDecoderConfigurationCompletedEventArgs.
        /// </summary>
        private object[] OnEndAddAudioDecoderConfiguration(System.IAsyncResult result) {
            AddAudioDecoderConfigurationResponse retVal = this.EndAddAudioDecoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Runs after the end step on the context captured by InvokeAsync; skipped when no handler
        /// is attached.
        /// </summary>
        private void OnAddAudioDecoderConfigurationCompleted(object state) {
            if ((this.addAudioDecoderConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // Passes ClientBase's outcome fields through without changing them.
                this.addAudioDecoderConfigurationCompletedHandler(this, new AddAudioDecoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void AddAudioDecoderConfigurationAsync(AddAudioDecoderConfigurationRequest request) {
            // Calls the two-argument overload with null state.
            this.AddAudioDecoderConfigurationAsync(request, null);
        }
        
        /// <remarks/>
        public void AddAudioDecoderConfigurationAsync(AddAudioDecoderConfigurationRequest request, object userState) {
            // Delegate caching shared by both AddAudioDecoderConfigurationAsync overloads.
            if ((this.onBeginAddAudioDecoderConfigurationDelegate == null)) {
                this.onBeginAddAudioDecoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddAudioDecoderConfiguration);
            }
            if ((this.onEndAddAudioDecoderConfigurationDelegate == null)) {
                this.onEndAddAudioDecoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddAudioDecoderConfiguration);
            }
            if ((this.onAddAudioDecoderConfigurationCompletedDelegate == null)) {
                this.onAddAudioDecoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAudioDecoderConfigurationCompleted);
            }
            // Starts the operation and returns; the reply comes through
            // addAudioDecoderConfigurationCompletedHandler.
            base.InvokeAsync(this.onBeginAddAudioDecoderConfigurationDelegate, new object[] {
                        request}, this.onEndAddAudioDecoderConfigurationDelegate, this.onAddAudioDecoderConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public RemoveAudioDecoderConfigurationResponse RemoveAudioDecoderConfiguration(RemoveAudioDecoderConfigurationRequest request) {
            // Synchronous call; returns the service's RemoveAudioDecoderConfigurationResponse.
            return base.Channel.RemoveAudioDecoderConfiguration(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRemoveAudioDecoderConfiguration(RemoveAudioDecoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            // Begins the asynchronous remove through the channel.
            return base.Channel.BeginRemoveAudioDecoderConfiguration(request, callback, asyncState);
        }
        
        /// <remarks/>
        public RemoveAudioDecoderConfigurationResponse EndRemoveAudioDecoderConfiguration(System.IAsyncResult result) {
            // Finishes it, rethrowing any fault.
            return base.Channel.EndRemoveAudioDecoderConfiguration(result);
        }
        
        /// <summary>
        /// Unpacks the single request from ClientBase's argument array.
        /// </summary>
        private System.IAsyncResult OnBeginRemoveAudioDecoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoveAudioDecoderConfigurationRequest request = ((RemoveAudioDecoderConfigurationRequest)(inValues[0]));
            return this.BeginRemoveAudioDecoderConfiguration(request, callback, asyncState);
        }
        
        /// <summary>
        /// Repackages the response for ClientBase as a one-element array.
        /// </summary>
        private object[] OnEndRemoveAudioDecoderConfiguration(System.IAsyncResult result) {
            RemoveAudioDecoderConfigurationResponse retVal = this.EndRemoveAudioDecoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Reports the outcome, including errors and the cancel flag, to the attached handler, if
        /// any.
        /// </summary>
        private void OnRemoveAudioDecoderConfigurationCompleted(object state) {
            if ((this.removeAudioDecoderConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.removeAudioDecoderConfigurationCompletedHandler(this, new RemoveAudioDecoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void RemoveAudioDecoderConfigurationAsync(RemoveAudioDecoderConfigurationRequest request) {
            // Same as the overload below with userState null.
            this.RemoveAudioDecoderConfigurationAsync(request, null);
        }
        
        /// <remarks/>
        public void RemoveAudioDecoderConfigurationAsync(RemoveAudioDecoderConfigurationRequest request, object userState) {
            // Delegates are built once and kept for later calls.
            if ((this.onBeginRemoveAudioDecoderConfigurationDelegate == null)) {
                this.onBeginRemoveAudioDecoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemoveAudioDecoderConfiguration);
            }
            if ((this.onEndRemoveAudioDecoderConfigurationDelegate == null)) {
                this.onEndRemoveAudioDecoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemoveAudioDecoderConfiguration);
            }
            if ((this.onRemoveAudioDecoderConfigurationCompletedDelegate == null)) {
                this.onRemoveAudioDecoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveAudioDecoderConfigurationCompleted);
            }
            // Hands control to ClientBase; the caller learns the result only via the completed
            // handler.
            base.InvokeAsync(this.onBeginRemoveAudioDecoderConfigurationDelegate, new object[] {
                        request}, this.onEndRemoveAudioDecoderConfigurationDelegate, this.onRemoveAudioDecoderConfigurationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public DeleteProfileResponse DeleteProfile(DeleteProfileRequest request) {
            // Blocks until DeleteProfile is answered; faults surface as exceptions.
            return base.Channel.DeleteProfile(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginDeleteProfile(DeleteProfileRequest request, System.AsyncCallback callback, object asyncState) {
            // Starts DeleteProfile asynchronously and returns the token for EndDeleteProfile.
            return base.Channel.BeginDeleteProfile(request, callback, asyncState);
        }
        
        /// <remarks/>
        public DeleteProfileResponse EndDeleteProfile(System.IAsyncResult result) {
            // Completes the DeleteProfile call begun with BeginDeleteProfile.
            return base.Channel.EndDeleteProfile(result);
        }
        
        /// <summary>
        /// Begin adapter that ClientBase invokes with the {request} array from DeleteProfileAsync.
        /// </summary>
        private System.IAsyncResult OnBeginDeleteProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DeleteProfileRequest request = ((DeleteProfileRequest)(inValues[0]));
            return this.BeginDeleteProfile(request, callback, asyncState);
        }
        
        /// <summary>
        /// End adapter; the array it returns travels to OnDeleteProfileCompleted as Results.
        /// </summary>
        private object[] OnEndDeleteProfile(System.IAsyncResult result) {
            DeleteProfileResponse retVal = this.EndDeleteProfile(result);
            return new object[] {
                    retVal};
        }
        
        /// <summary>
        /// Final step of the event-based DeleteProfile flow, raised on the captured context.
        /// </summary>
        private void OnDeleteProfileCompleted(object state) {
            if ((this.deleteProfileCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                // Wraps the generic outcome in DeleteProfileCompletedEventArgs for subscribers.
                this.deleteProfileCompletedHandler(this, new DeleteProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void DeleteProfileAsync(DeleteProfileRequest request) {
            // Null userState convenience overload.
            this.DeleteProfileAsync(request, null);
        }
        
        /// <remarks/>
        public void DeleteProfileAsync(DeleteProfileRequest request, object userState) {
            // Caches the Begin, End and Completed delegates on first use.
            if ((this.onBeginDeleteProfileDelegate == null)) {
                this.onBeginDeleteProfileDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginDeleteProfile);
            }
            if ((this.onEndDeleteProfileDelegate == null)) {
                this.onEndDeleteProfileDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndDeleteProfile);
            }
            if ((this.onDeleteProfileCompletedDelegate == null)) {
                this.onDeleteProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteProfileCompleted);
            }
            // Queues DeleteProfile through ClientBase.InvokeAsync and returns immediately.
            base.InvokeAsync(this.onBeginDeleteProfileDelegate, new object[] {
                        request}, this.onEndDeleteProfileDelegate, this.onDeleteProfileCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public GetVideoSourceConfigurationsResponse GetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest request) {
            // Synchronous fetch that blocks until the service returns the response or the channel
            // throws.
            return base.Channel.GetVideoSourceConfigurations(request);
        }
    }
}
