/*
 * Forwards Media service operations over the WCF channel that ClientBase opens, offering each one
 * as a blocking call, a Begin/End pair and an event-based Async call. For the Async form, the
 * class caches three delegates and hands them with the request to ClientBase.InvokeAsync.
 * InvokeAsync starts the call through the OnBegin method and collects the response through the
 * OnEnd method as a one-element object array. It then calls the OnCompleted method with an
 * InvokeAsyncCompletedEventArgs. That method wraps the results, error, cancel flag and user state
 * in an operation-specific EventArgs and raises the private handler field for that operation; the
 * event accessors at the top add to and remove from such fields.
 */
using System;
using System.ServiceModel;
namespace onvif10_media
{
    public partial class MediaClient : System.ServiceModel.ClientBase<onvif10_media.Media>, Media {
        
        /// <remarks/>
        public event System.EventHandler<GetMetadataConfigurationOptionsCompletedEventArgs> GetMetadataConfigurationOptionsCompleted {
            // Subscribing combines the handler into the private delegate field with +=, so a
            // handler added twice is invoked twice whenever the field is invoked.
            add { this.metadataConfigurationOptionsHandler += value; }
            // Removal takes off the last matching occurrence. Removing a handler that was never
            // added leaves the field unchanged, and removing the final one sets the field back to
            // null.
            remove { this.metadataConfigurationOptionsHandler -= value; }
        }

        /// <remarks/>
        public event System.EventHandler<GetAudioOutputConfigurationOptionsCompletedEventArgs> GetAudioOutputConfigurationOptionsCompleted {
            add { this.audioOutputConfigurationOptionsHandler += value; }
            remove { this.audioOutputConfigurationOptionsHandler -= value; }
        }

        /// <remarks/>
        public event System.EventHandler<GetAudioDecoderConfigurationOptionsCompletedEventArgs> GetAudioDecoderConfigurationOptionsCompleted {
            add { this.audioDecoderConfigurationOptionsHandler += value; }
            remove { this.audioDecoderConfigurationOptionsHandler -= value; }
        }

        /// <remarks/>
        public event System.EventHandler<GetGuaranteedNumberOfVideoEncoderInstancesCompletedEventArgs> GetGuaranteedNumberOfVideoEncoderInstancesCompleted {
            // Each event here is backed by its own field, so subscribing to one operation's
            // completion does not attach to any other operation's completion.
            add { this.guaranteedVideoEncoderInstancesHandler += value; }
            remove { this.guaranteedVideoEncoderInstancesHandler -= value; }
        }

        /// <remarks/>
        public event System.EventHandler<GetStreamUriCompletedEventArgs> GetStreamUriCompleted {
            add { this.streamUriHandler += value; }
            remove { this.streamUriHandler -= value; }
        }

        /// <remarks/>
        public event System.EventHandler<StartMulticastStreamingCompletedEventArgs> StartMulticastStreamingCompleted {
            // Start and stop multicast use separate fields, so a listener that needs both
            // completions must subscribe to both events.
            add { this.startMulticastStreamingHandler += value; }
            remove { this.startMulticastStreamingHandler -= value; }
        }

        /// <remarks/>
        public event System.EventHandler<StopMulticastStreamingCompletedEventArgs> StopMulticastStreamingCompleted {
            add { this.stopMulticastStreamingHandler += value; }
            remove { this.stopMulticastStreamingHandler -= value; }
        }

        /// <remarks/>
        public event System.EventHandler<SetSynchronizationPointCompletedEventArgs> SetSynchronizationPointCompleted {
            add { this.setSynchronizationPointHandler += value; }
            remove { this.setSynchronizationPointHandler -= value; }
        }

        /// <remarks/>
        public event System.EventHandler<GetSnapshotUriCompletedEventArgs> GetSnapshotUriCompleted {
            add { this.snapshotUriHandler += value; }
            remove { this.snapshotUriHandler -= value; }
        }

        /// <remarks/>
        public onvif10_media.GetServiceCapabilitiesResponse GetServiceCapabilities(onvif10_media.GetServiceCapabilitiesRequest request) {
            // Runs on the caller's thread through the channel ClientBase creates on first access,
            // and any fault or communication exception propagates straight to the caller.
            return base.Channel.GetServiceCapabilities(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetServiceCapabilities(onvif10_media.GetServiceCapabilitiesRequest request, System.AsyncCallback callback, object asyncState) {
            // Returns without waiting for the reply. The callback runs once the reply arrives, and
            // asyncState is available from the returned IAsyncResult.AsyncState.
            return base.Channel.BeginGetServiceCapabilities(request, callback, asyncState);
        }
        
        /// <remarks/>
        public onvif10_media.GetServiceCapabilitiesResponse EndGetServiceCapabilities(System.IAsyncResult result) {
            // Must receive the IAsyncResult that BeginGetServiceCapabilities returned. It blocks
            // until the reply is in, and a failure of the call is thrown here rather than from
            // Begin.
            return base.Channel.EndGetServiceCapabilities(result);
        }
        
        private System.IAsyncResult OnBeginGetServiceCapabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // InvokeAsync passes back the array built in GetServiceCapabilitiesAsync, so element 0
            // is the request; a null request casts to null and is forwarded as is.
            onvif10_media.GetServiceCapabilitiesRequest request = ((onvif10_media.GetServiceCapabilitiesRequest)(inValues[0]));
            return this.BeginGetServiceCapabilities(request, callback, asyncState);
        }
        
        private object[] OnEndGetServiceCapabilities(System.IAsyncResult result) {
            // The single response is wrapped in an array to match the EndOperationDelegate shape.
            // This array becomes Results in the completion args, with the response at index 0.
            onvif10_media.GetServiceCapabilitiesResponse retVal = this.EndGetServiceCapabilities(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetServiceCapabilitiesCompleted(object state) {
            // With no subscriber the response is discarded, but the request has still been sent to
            // the device.
            if ((this.getServiceCapabilitiesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // The typed EventArgs receives the raw Results array. An exception from the End
                // step arrives in e.Error instead of being thrown on this path.
                this.getServiceCapabilitiesCompletedHandler(this, new GetServiceCapabilitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetServiceCapabilitiesAsync(onvif10_media.GetServiceCapabilitiesRequest request) {
            // Passes a null user state, so handlers see UserState as null and cannot use it to
            // tell overlapping calls apart.
            this.GetServiceCapabilitiesAsync(request, null);
        }
        
        /// <remarks/>
        public void GetServiceCapabilitiesAsync(onvif10_media.GetServiceCapabilitiesRequest request, object userState) {
            // The three delegates are created on the first Async call and reused afterwards, so
            // later calls allocate no new delegate instances.
            if ((this.onBeginGetServiceCapabilitiesDelegate == null)) {
                this.onBeginGetServiceCapabilitiesDelegate = new BeginOperationDelegate(this.OnBeginGetServiceCapabilities);
            }
            if ((this.onEndGetServiceCapabilitiesDelegate == null)) {
                this.onEndGetServiceCapabilitiesDelegate = new EndOperationDelegate(this.OnEndGetServiceCapabilities);
            }
            if ((this.onGetServiceCapabilitiesCompletedDelegate == null)) {
                // InvokeAsync posts this completion step rather than calling it directly, so
                // handlers run on the synchronization context that was current when the Async call
                // was made, if one existed.
                this.onGetServiceCapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceCapabilitiesCompleted);
            }
            // Returns at once. The request is carried in a one-element object array that
            // OnBeginGetServiceCapabilities unpacks, and userState comes back in the completion
            // args.
            base.InvokeAsync(this.onBeginGetServiceCapabilitiesDelegate, new object[] {
                        request}, this.onEndGetServiceCapabilitiesDelegate, this.onGetServiceCapabilitiesCompletedDelegate, userState);
        }

        /// <remarks/>
        public onvif10_media.GetVideoSourcesResponse GetVideoSources(onvif10_media.GetVideoSourcesRequest request) {
            // Uses the same channel forwarding as GetServiceCapabilities and returns the
            // deserialized response unchanged.
            return base.Channel.GetVideoSources(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetVideoSources(onvif10_media.GetVideoSourcesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoSources(request, callback, asyncState);
        }
        
        /// <remarks/>
        public onvif10_media.GetVideoSourcesResponse EndGetVideoSources(System.IAsyncResult result) {
            return base.Channel.EndGetVideoSources(result);
        }
        
        private System.IAsyncResult OnBeginGetVideoSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The array built in GetVideoSourcesAsync always has the request at index 0, which is
            // the only element this method reads.
            onvif10_media.GetVideoSourcesRequest request = ((onvif10_media.GetVideoSourcesRequest)(inValues[0]));
            return this.BeginGetVideoSources(request, callback, asyncState);
        }
        
        private object[] OnEndGetVideoSources(System.IAsyncResult result) {
            onvif10_media.GetVideoSourcesResponse retVal = this.EndGetVideoSources(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetVideoSourcesCompleted(object state) {
            // The handler field is read when the call completes, not when it starts, so a handler
            // subscribed after GetVideoSourcesAsync but before the reply still receives the
            // result.
            if ((this.getVideoSourcesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getVideoSourcesCompletedHandler(this, new GetVideoSourcesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetVideoSourcesAsync(onvif10_media.GetVideoSourcesRequest request) {
            this.GetVideoSourcesAsync(request, null);
        }
        
        /// <remarks/>
        public void GetVideoSourcesAsync(onvif10_media.GetVideoSourcesRequest request, object userState) {
            // All Async calls share these cached delegates. Per-call data travels only in the
            // object array and userState, so overlapping calls keep their requests and results
            // separate.
            if ((this.onBeginGetVideoSourcesDelegate == null)) {
                this.onBeginGetVideoSourcesDelegate = new BeginOperationDelegate(this.OnBeginGetVideoSources);
            }
            if ((this.onEndGetVideoSourcesDelegate == null)) {
                this.onEndGetVideoSourcesDelegate = new EndOperationDelegate(this.OnEndGetVideoSources);
            }
            if ((this.onGetVideoSourcesCompletedDelegate == null)) {
                this.onGetVideoSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoSourcesCompleted);
            }
            // A failure while sending or receiving does not escape here; it is reported later
            // through the completion args' Error.
            base.InvokeAsync(this.onBeginGetVideoSourcesDelegate, new object[] {
                        request}, this.onEndGetVideoSourcesDelegate, this.onGetVideoSourcesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public onvif10_media.GetAudioSourcesResponse GetAudioSources(onvif10_media.GetAudioSourcesRequest request) {
            return base.Channel.GetAudioSources(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAudioSources(onvif10_media.GetAudioSourcesRequest request, System.AsyncCallback callback, object asyncState) {
            // For every operation in this class, Begin and End go directly to the channel, so
            // callback timing follows the channel's own asynchronous behaviour.
            return base.Channel.BeginGetAudioSources(request, callback, asyncState);
        }
        
        /// <remarks/>
        public onvif10_media.GetAudioSourcesResponse EndGetAudioSources(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSources(result);
        }
        
        private System.IAsyncResult OnBeginGetAudioSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The cast assumes InvokeAsync returns exactly the array that GetAudioSourcesAsync
            // supplied.
            onvif10_media.GetAudioSourcesRequest request = ((onvif10_media.GetAudioSourcesRequest)(inValues[0]));
            return this.BeginGetAudioSources(request, callback, asyncState);
        }
        
        private object[] OnEndGetAudioSources(System.IAsyncResult result) {
            // Both the Async path and any direct Begin caller reach EndGetAudioSources, so errors
            // surface in the same way for both.
            onvif10_media.GetAudioSourcesResponse retVal = this.EndGetAudioSources(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAudioSourcesCompleted(object state) {
            if ((this.getAudioSourcesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Cancelled and UserState are copied through unchanged, so handlers should check
                // Error and Cancelled before reading the result.
                this.getAudioSourcesCompletedHandler(this, new GetAudioSourcesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetAudioSourcesAsync(onvif10_media.GetAudioSourcesRequest request) {
            // A convenience overload for callers that do not need to correlate completions with a
            // user state.
            this.GetAudioSourcesAsync(request, null);
        }
        
        /// <remarks/>
        public void GetAudioSourcesAsync(onvif10_media.GetAudioSourcesRequest request, object userState) {
            if ((this.onBeginGetAudioSourcesDelegate == null)) {
                this.onBeginGetAudioSourcesDelegate = new BeginOperationDelegate(this.OnBeginGetAudioSources);
            }
            if ((this.onEndGetAudioSourcesDelegate == null)) {
                this.onEndGetAudioSourcesDelegate = new EndOperationDelegate(this.OnEndGetAudioSources);
            }
            if ((this.onGetAudioSourcesCompletedDelegate == null)) {
                // The callback is bound to this instance, so completions for this client raise
                // this client's handler field.
                this.onGetAudioSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourcesCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioSourcesDelegate, new object[] {
                        request}, this.onEndGetAudioSourcesDelegate, this.onGetAudioSourcesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public onvif10_media.GetAudioOutputsResponse GetAudioOutputs(onvif10_media.GetAudioOutputsRequest request) {
            // Blocks until the device replies or the binding's timeout ends the call.
            return base.Channel.GetAudioOutputs(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAudioOutputs(onvif10_media.GetAudioOutputsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputs(request, callback, asyncState);
        }
        
        /// <remarks/>
        public onvif10_media.GetAudioOutputsResponse EndGetAudioOutputs(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputs(result);
        }
        
        private System.IAsyncResult OnBeginGetAudioOutputs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // This method only unpacks the request. Starting the actual operation is left to
            // BeginGetAudioOutputs.
            onvif10_media.GetAudioOutputsRequest request = ((onvif10_media.GetAudioOutputsRequest)(inValues[0]));
            return this.BeginGetAudioOutputs(request, callback, asyncState);
        }
        
        private object[] OnEndGetAudioOutputs(System.IAsyncResult result) {
            onvif10_media.GetAudioOutputsResponse retVal = this.EndGetAudioOutputs(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAudioOutputsCompleted(object state) {
            if ((this.getAudioOutputsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // Handlers receive this client as the sender, so a handler shared between several
                // clients can tell them apart.
                this.getAudioOutputsCompletedHandler(this, new GetAudioOutputsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetAudioOutputsAsync(onvif10_media.GetAudioOutputsRequest request) {
            this.GetAudioOutputsAsync(request, null);
        }
        
        /// <remarks/>
        public void GetAudioOutputsAsync(onvif10_media.GetAudioOutputsRequest request, object userState) {
            // Lazy creation means the first GetAudioOutputsAsync call does slightly more work than
            // later calls.
            if ((this.onBeginGetAudioOutputsDelegate == null)) {
                this.onBeginGetAudioOutputsDelegate = new BeginOperationDelegate(this.OnBeginGetAudioOutputs);
            }
            if ((this.onEndGetAudioOutputsDelegate == null)) {
                this.onEndGetAudioOutputsDelegate = new EndOperationDelegate(this.OnEndGetAudioOutputs);
            }
            if ((this.onGetAudioOutputsCompletedDelegate == null)) {
                this.onGetAudioOutputsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputsCompleted);
            }
            // userState is handed to InvokeAsync unchanged and returns to the handler through the
            // completion args.
            base.InvokeAsync(this.onBeginGetAudioOutputsDelegate, new object[] {
                        request}, this.onEndGetAudioOutputsDelegate, this.onGetAudioOutputsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public onvif10_media.CreateProfileResponse CreateProfile(onvif10_media.CreateProfileRequest request) {
            // Creating a profile changes device state. Because this call blocks, the profile
            // exists only if the call returns without throwing.
            return base.Channel.CreateProfile(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCreateProfile(onvif10_media.CreateProfileRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateProfile(request, callback, asyncState);
        }
        
        /// <remarks/>
        public onvif10_media.CreateProfileResponse EndCreateProfile(System.IAsyncResult result) {
            return base.Channel.EndCreateProfile(result);
        }
        
        private System.IAsyncResult OnBeginCreateProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // The request is cast back from object, since InvokeAsync carries inputs in an untyped
            // array.
            onvif10_media.CreateProfileRequest request = ((onvif10_media.CreateProfileRequest)(inValues[0]));
            return this.BeginCreateProfile(request, callback, asyncState);
        }
        
        private object[] OnEndCreateProfile(System.IAsyncResult result) {
            onvif10_media.CreateProfileResponse retVal = this.EndCreateProfile(result);
            // Only the response object is returned, at index 0, which is where
            // CreateProfileCompletedEventArgs receives it in its Results array.
            return new object[] {
                    retVal};
        }
        
        private void OnCreateProfileCompleted(object state) {
            // Without a subscriber, the caller has no way through this path to learn whether
            // CreateProfileAsync succeeded.
            if ((this.createProfileCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.createProfileCompletedHandler(this, new CreateProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CreateProfileAsync(onvif10_media.CreateProfileRequest request) {
            this.CreateProfileAsync(request, null);
        }
        
        /// <remarks/>
        public void CreateProfileAsync(onvif10_media.CreateProfileRequest request, object userState) {
            if ((this.onBeginCreateProfileDelegate == null)) {
                this.onBeginCreateProfileDelegate = new BeginOperationDelegate(this.OnBeginCreateProfile);
            }
            if ((this.onEndCreateProfileDelegate == null)) {
                this.onEndCreateProfileDelegate = new EndOperationDelegate(this.OnEndCreateProfile);
            }
            if ((this.onCreateProfileCompletedDelegate == null)) {
                this.onCreateProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateProfileCompleted);
            }
            // Each call sends its own request, so calling CreateProfileAsync twice with the same
            // request sends it to the device twice.
            base.InvokeAsync(this.onBeginCreateProfileDelegate, new object[] {
                        request}, this.onEndCreateProfileDelegate, this.onCreateProfileCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public onvif10_media.GetProfileResponse GetProfile(onvif10_media.GetProfileRequest request) {
            // Reads one profile through the channel, and a fault from the service arrives as an
            // exception here.
            return base.Channel.GetProfile(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProfile(onvif10_media.GetProfileRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProfile(request, callback, asyncState);
        }
        
        /// <remarks/>
        public onvif10_media.GetProfileResponse EndGetProfile(System.IAsyncResult result) {
            return base.Channel.EndGetProfile(result);
        }
        
        private System.IAsyncResult OnBeginGetProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // As with the other operations, the request sits at index 0 of the array InvokeAsync
            // passes back.
            onvif10_media.GetProfileRequest request = ((onvif10_media.GetProfileRequest)(inValues[0]));
            return this.BeginGetProfile(request, callback, asyncState);
        }
        
        private object[] OnEndGetProfile(System.IAsyncResult result) {
            onvif10_media.GetProfileResponse retVal = this.EndGetProfile(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProfileCompleted(object state) {
            if ((this.getProfileCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                // This args object is built only when a handler exists, so no allocation happens
                // for unobserved completions.
                this.getProfileCompletedHandler(this, new GetProfileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetProfileAsync(onvif10_media.GetProfileRequest request) {
            this.GetProfileAsync(request, null);
        }
        
        /// <remarks/>
        public void GetProfileAsync(onvif10_media.GetProfileRequest request, object userState) {
            // Caching follows the same lazy pattern: each delegate field is set once and then
            // reused for every later GetProfileAsync call.
            if ((this.onBeginGetProfileDelegate == null)) {
                this.onBeginGetProfileDelegate = new BeginOperationDelegate(this.OnBeginGetProfile);
            }
            if ((this.onEndGetProfileDelegate == null)) {
                this.onEndGetProfileDelegate = new EndOperationDelegate(this.OnEndGetProfile);
            }
            if ((this.onGetProfileCompletedDelegate == null)) {
                this.onGetProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProfileCompleted);
            }
            base.InvokeAsync(this.onBeginGetProfileDelegate, new object[] {
                        request}, this.onEndGetProfileDelegate, this.onGetProfileCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public onvif10_media.GetProfilesResponse GetProfiles(onvif10_media.GetProfilesRequest request) {
            // Returns the deserialized response as is; this method does not check it for null or
            // empty content.
            return base.Channel.GetProfiles(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProfiles(onvif10_media.GetProfilesRequest request, System.AsyncCallback callback, object asyncState) {
            // The callback and asyncState are passed straight to the channel without being
            // wrapped.
            return base.Channel.BeginGetProfiles(request, callback, asyncState);
        }
        
        /// <remarks/>
        public onvif10_media.GetProfilesResponse EndGetProfiles(System.IAsyncResult result) {
            // Must be given the IAsyncResult returned by BeginGetProfiles for this same client.
            return base.Channel.EndGetProfiles(result);
        }
        
        private System.IAsyncResult OnBeginGetProfiles(object[] inValues, System.AsyncCallback callback, object asyncState) {
            // Unpacks the request that GetProfilesAsync placed at index 0 of its one-element
            // array.
            onvif10_media.GetProfilesRequest request = ((onvif10_media.GetProfilesRequest)(inValues[0]));
            return this.BeginGetProfiles(request, callback, asyncState);
        }
        
        private object[] OnEndGetProfiles(System.IAsyncResult result) {
            // The response becomes the only element of Results, which
            // GetProfilesCompletedEventArgs receives.
            onvif10_media.GetProfilesResponse retVal = this.EndGetProfiles(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProfilesCompleted(object state) {
            // The handler field is checked when the reply arrives, so subscribing late still works
            // as long as the reply has not yet come back.
            if ((this.getProfilesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.getProfilesCompletedHandler(this, new GetProfilesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetProfilesAsync(onvif10_media.GetProfilesRequest request) {
            // Forwards with a null user state to the overload that sets up the cached delegates
            // and calls InvokeAsync.
            this.GetProfilesAsync(request, null);
        }
    }
}
