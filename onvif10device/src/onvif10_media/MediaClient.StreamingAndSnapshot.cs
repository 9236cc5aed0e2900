namespace onvif10_media {
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {

        /// <remarks/>
        public void GetMetadataConfigurationOptionsAsync(GetMetadataConfigurationOptionsRequest request, object userState) {
            if ((this.onBeginGetMetadataConfigurationOptionsDelegate == null)) {
                this.onBeginGetMetadataConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetMetadataConfigurationOptions);
            }
            if ((this.onEndGetMetadataConfigurationOptionsDelegate == null)) {
                this.onEndGetMetadataConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetMetadataConfigurationOptions);
            }
            if ((this.onGetMetadataConfigurationOptionsCompletedDelegate == null)) {
                this.onGetMetadataConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMetadataConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetMetadataConfigurationOptionsDelegate, new object[] {
                        request}, this.onEndGetMetadataConfigurationOptionsDelegate, this.onGetMetadataConfigurationOptionsCompletedDelegate, userState);
        }

        /// <remarks/>
        public GetAudioOutputConfigurationOptionsResponse GetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request) {
            return base.Channel.GetAudioOutputConfigurationOptions(request);
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputConfigurationOptions(request, callback, asyncState);
        }

        /// <remarks/>
        public GetAudioOutputConfigurationOptionsResponse EndGetAudioOutputConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputConfigurationOptions(result);
        }

        /// <remarks/>
        private System.IAsyncResult OnBeginGetAudioOutputConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioOutputConfigurationOptionsRequest request = ((GetAudioOutputConfigurationOptionsRequest)(inValues[0]));
            return this.BeginGetAudioOutputConfigurationOptions(request, callback, asyncState);
        }
        
        /// <remarks/>
        private object[] OnEndGetAudioOutputConfigurationOptions(System.IAsyncResult result) {
            GetAudioOutputConfigurationOptionsResponse retVal = this.EndGetAudioOutputConfigurationOptions(result);
            return new object[] {
                    retVal};
        }

        /// <remarks/>
        private void OnGetAudioOutputConfigurationOptionsCompleted(object state) {
            if ((this.audioOutputConfigurationOptionsHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.audioOutputConfigurationOptionsHandler(this, new GetAudioOutputConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetAudioOutputConfigurationOptionsAsync(GetAudioOutputConfigurationOptionsRequest request) {
            this.GetAudioOutputConfigurationOptionsAsync(request, null);
        }

        /// <remarks/>
        public void GetAudioOutputConfigurationOptionsAsync(GetAudioOutputConfigurationOptionsRequest request, object userState) {
            if ((this.onBeginGetAudioOutputConfigurationOptionsDelegate == null)) {
                this.onBeginGetAudioOutputConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioOutputConfigurationOptions);
            }
            if ((this.onEndGetAudioOutputConfigurationOptionsDelegate == null)) {
                this.onEndGetAudioOutputConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioOutputConfigurationOptions);
            }
            if ((this.onGetAudioOutputConfigurationOptionsCompletedDelegate == null)) {
                this.onGetAudioOutputConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioOutputConfigurationOptionsDelegate, new object[] {
                        request}, this.onEndGetAudioOutputConfigurationOptionsDelegate, this.onGetAudioOutputConfigurationOptionsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public GetAudioDecoderConfigurationOptionsResponse GetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request) {
            return base.Channel.GetAudioDecoderConfigurationOptions(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioDecoderConfigurationOptions(request, callback, asyncState);
        }
        
        /// <remarks/>
        public GetAudioDecoderConfigurationOptionsResponse EndGetAudioDecoderConfigurationOptions(System.IAsyncResult result) {
            return base.Channel.EndGetAudioDecoderConfigurationOptions(result);
        }
        
        /// <remarks/>
        private System.IAsyncResult OnBeginGetAudioDecoderConfigurationOptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioDecoderConfigurationOptionsRequest request = ((GetAudioDecoderConfigurationOptionsRequest)(inValues[0]));
            return this.BeginGetAudioDecoderConfigurationOptions(request, callback, asyncState);
        }
        
        /// <remarks/>
        private object[] OnEndGetAudioDecoderConfigurationOptions(System.IAsyncResult result) {
            GetAudioDecoderConfigurationOptionsResponse retVal = this.EndGetAudioDecoderConfigurationOptions(result);
            return new object[] {
                    retVal};
        }
        
        /// <remarks/>
        private void OnGetAudioDecoderConfigurationOptionsCompleted(object state) {
            if ((this.audioDecoderConfigurationOptionsHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.audioDecoderConfigurationOptionsHandler(this, new GetAudioDecoderConfigurationOptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void GetAudioDecoderConfigurationOptionsAsync(GetAudioDecoderConfigurationOptionsRequest request) {
            this.GetAudioDecoderConfigurationOptionsAsync(request, null);
        }

        /// <remarks/>
        public void GetAudioDecoderConfigurationOptionsAsync(GetAudioDecoderConfigurationOptionsRequest request, object userState) {
            if ((this.onBeginGetAudioDecoderConfigurationOptionsDelegate == null)) {
                this.onBeginGetAudioDecoderConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioDecoderConfigurationOptions);
            }
            if ((this.onEndGetAudioDecoderConfigurationOptionsDelegate == null)) {
                this.onEndGetAudioDecoderConfigurationOptionsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioDecoderConfigurationOptions);
            }
            if ((this.onGetAudioDecoderConfigurationOptionsCompletedDelegate == null)) {
                this.onGetAudioDecoderConfigurationOptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioDecoderConfigurationOptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioDecoderConfigurationOptionsDelegate, new object[] {
                        request}, this.onEndGetAudioDecoderConfigurationOptionsDelegate, this.onGetAudioDecoderConfigurationOptionsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public GetGuaranteedNumberOfVideoEncoderInstancesResponse GetGuaranteedNumberOfVideoEncoderInstances(GetGuaranteedNumberOfVideoEncoderInstancesRequest request) {
            return base.Channel.GetGuaranteedNumberOfVideoEncoderInstances(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetGuaranteedNumberOfVideoEncoderInstances(GetGuaranteedNumberOfVideoEncoderInstancesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGuaranteedNumberOfVideoEncoderInstances(request, callback, asyncState);
        }
        
        /// <remarks/>
        public GetGuaranteedNumberOfVideoEncoderInstancesResponse EndGetGuaranteedNumberOfVideoEncoderInstances(System.IAsyncResult result) {
            return base.Channel.EndGetGuaranteedNumberOfVideoEncoderInstances(result);
        }
        
        /// <remarks/>
        private System.IAsyncResult OnBeginGetGuaranteedNumberOfVideoEncoderInstances(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetGuaranteedNumberOfVideoEncoderInstancesRequest request = ((GetGuaranteedNumberOfVideoEncoderInstancesRequest)(inValues[0]));
            return this.BeginGetGuaranteedNumberOfVideoEncoderInstances(request, callback, asyncState);
        }
        
        /// <remarks/>
        private object[] OnEndGetGuaranteedNumberOfVideoEncoderInstances(System.IAsyncResult result) {
            GetGuaranteedNumberOfVideoEncoderInstancesResponse retVal = this.EndGetGuaranteedNumberOfVideoEncoderInstances(result);
            return new object[] {
                    retVal};
        }
        
        /// <remarks/>
        private void OnGetGuaranteedNumberOfVideoEncoderInstancesCompleted(object state) {
            if ((this.guaranteedVideoEncoderInstancesHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.guaranteedVideoEncoderInstancesHandler(this, new GetGuaranteedNumberOfVideoEncoderInstancesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetGuaranteedNumberOfVideoEncoderInstancesAsync(GetGuaranteedNumberOfVideoEncoderInstancesRequest request) {
            this.GetGuaranteedNumberOfVideoEncoderInstancesAsync(request, null);
        }
        
        /// <remarks/>
        public void GetGuaranteedNumberOfVideoEncoderInstancesAsync(GetGuaranteedNumberOfVideoEncoderInstancesRequest request, object userState) {
            if ((this.onBeginGetGuaranteedNumberOfVideoEncoderInstancesDelegate == null)) {
                this.onBeginGetGuaranteedNumberOfVideoEncoderInstancesDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetGuaranteedNumberOfVideoEncoderInstances);
            }
            if ((this.onEndGetGuaranteedNumberOfVideoEncoderInstancesDelegate == null)) {
                this.onEndGetGuaranteedNumberOfVideoEncoderInstancesDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetGuaranteedNumberOfVideoEncoderInstances);
            }
            if ((this.onGetGuaranteedNumberOfVideoEncoderInstancesCompletedDelegate == null)) {
                this.onGetGuaranteedNumberOfVideoEncoderInstancesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGuaranteedNumberOfVideoEncoderInstancesCompleted);
            }
            base.InvokeAsync(this.onBeginGetGuaranteedNumberOfVideoEncoderInstancesDelegate, new object[] {
                        request}, this.onEndGetGuaranteedNumberOfVideoEncoderInstancesDelegate, this.onGetGuaranteedNumberOfVideoEncoderInstancesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public GetStreamUriResponse GetStreamUri(GetStreamUriRequest request) {
            return base.Channel.GetStreamUri(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetStreamUri(GetStreamUriRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetStreamUri(request, callback, asyncState);
        }
        
        /// <remarks/>
        public GetStreamUriResponse EndGetStreamUri(System.IAsyncResult result) {
            return base.Channel.EndGetStreamUri(result);
        }
        
        /// <remarks/>
        private System.IAsyncResult OnBeginGetStreamUri(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetStreamUriRequest request = ((GetStreamUriRequest)(inValues[0]));
            return this.BeginGetStreamUri(request, callback, asyncState);
        }
        
        /// <remarks/>
        private object[] OnEndGetStreamUri(System.IAsyncResult result) {
            GetStreamUriResponse retVal = this.EndGetStreamUri(result);
            return new object[] {
                    retVal};
        }
        
        /// <remarks/>
        private void OnGetStreamUriCompleted(object state) {
            if ((this.streamUriHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.streamUriHandler(this, new GetStreamUriCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetStreamUriAsync(GetStreamUriRequest request) {
            this.GetStreamUriAsync(request, null);
        }
        
        /// <remarks/>
        public void GetStreamUriAsync(GetStreamUriRequest request, object userState) {
            if ((this.onBeginGetStreamUriDelegate == null)) {
                this.onBeginGetStreamUriDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetStreamUri);
            }
            if ((this.onEndGetStreamUriDelegate == null)) {
                this.onEndGetStreamUriDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetStreamUri);
            }
            if ((this.onGetStreamUriCompletedDelegate == null)) {
                this.onGetStreamUriCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetStreamUriCompleted);
            }
            base.InvokeAsync(this.onBeginGetStreamUriDelegate, new object[] {
                        request}, this.onEndGetStreamUriDelegate, this.onGetStreamUriCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public StartMulticastStreamingResponse StartMulticastStreaming(StartMulticastStreamingRequest request) {
            return base.Channel.StartMulticastStreaming(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginStartMulticastStreaming(StartMulticastStreamingRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartMulticastStreaming(request, callback, asyncState);
        }
        
        /// <remarks/>
        public StartMulticastStreamingResponse EndStartMulticastStreaming(System.IAsyncResult result) {
            return base.Channel.EndStartMulticastStreaming(result);
        }
        
        /// <remarks/>
        private System.IAsyncResult OnBeginStartMulticastStreaming(object[] inValues, System.AsyncCallback callback, object asyncState) {
            StartMulticastStreamingRequest request = ((StartMulticastStreamingRequest)(inValues[0]));
            return this.BeginStartMulticastStreaming(request, callback, asyncState);
        }
        
        /// <remarks/>
        private object[] OnEndStartMulticastStreaming(System.IAsyncResult result) {
            StartMulticastStreamingResponse retVal = this.EndStartMulticastStreaming(result);
            return new object[] {
                    retVal};
        }
        
        /// <remarks/>
        private void OnStartMulticastStreamingCompleted(object state) {
            if ((this.startMulticastStreamingHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.startMulticastStreamingHandler(this, new StartMulticastStreamingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void StartMulticastStreamingAsync(StartMulticastStreamingRequest request) {
            this.StartMulticastStreamingAsync(request, null);
        }
        
        /// <remarks/>
        public void StartMulticastStreamingAsync(StartMulticastStreamingRequest request, object userState) {
            if ((this.onBeginStartMulticastStreamingDelegate == null)) {
                this.onBeginStartMulticastStreamingDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginStartMulticastStreaming);
            }
            if ((this.onEndStartMulticastStreamingDelegate == null)) {
                this.onEndStartMulticastStreamingDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndStartMulticastStreaming);
            }
            if ((this.onStartMulticastStreamingCompletedDelegate == null)) {
                this.onStartMulticastStreamingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartMulticastStreamingCompleted);
            }
            base.InvokeAsync(this.onBeginStartMulticastStreamingDelegate, new object[] {
                        request}, this.onEndStartMulticastStreamingDelegate, this.onStartMulticastStreamingCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public StopMulticastStreamingResponse StopMulticastStreaming(StopMulticastStreamingRequest request) {
            return base.Channel.StopMulticastStreaming(request);
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginStopMulticastStreaming(StopMulticastStreamingRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStopMulticastStreaming(request, callback, asyncState);
        }
        
        /// <remarks/>
        public StopMulticastStreamingResponse EndStopMulticastStreaming(System.IAsyncResult result) {
            return base.Channel.EndStopMulticastStreaming(result);
        }
        
        /// <remarks/>
        private System.IAsyncResult OnBeginStopMulticastStreaming(object[] inValues, System.AsyncCallback callback, object asyncState) {
            StopMulticastStreamingRequest request = ((StopMulticastStreamingRequest)(inValues[0]));
            return this.BeginStopMulticastStreaming(request, callback, asyncState);
        }
        
        /// <remarks/>
        private object[] OnEndStopMulticastStreaming(System.IAsyncResult result) {
            StopMulticastStreamingResponse retVal = this.EndStopMulticastStreaming(result);
            return new object[] {
                    retVal};
        }
        
        /// <remarks/>
        private void OnStopMulticastStreamingCompleted(object state) {
            if ((this.stopMulticastStreamingHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.stopMulticastStreamingHandler(this, new StopMulticastStreamingCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void StopMulticastStreamingAsync(StopMulticastStreamingRequest request) {
            this.StopMulticastStreamingAsync(request, null);
        }
        
        /// <remarks/>
        public void StopMulticastStreamingAsync(StopMulticastStreamingRequest request, object userState) {
            if ((this.onBeginStopMulticastStreamingDelegate == null)) {
                this.onBeginStopMulticastStreamingDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginStopMulticastStreaming);
            }
            if ((this.onEndStopMulticastStreamingDelegate == null)) {
                this.onEndStopMulticastStreamingDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndStopMulticastStreaming);
            }
            if ((this.onStopMulticastStreamingCompletedDelegate == null)) {
                this.onStopMulticastStreamingCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStopMulticastStreamingCompleted);
            }
            base.InvokeAsync(this.onBeginStopMulticastStreamingDelegate, new object[] {
                        request}, this.onEndStopMulticastStreamingDelegate, this.onStopMulticastStreamingCompletedDelegate, userState);
        }

        /// <remarks/>
        public SetSynchronizationPointResponse SetSynchronizationPoint(SetSynchronizationPointRequest request) {
            return base.Channel.SetSynchronizationPoint(request);
        }

        /// <remarks/>
        public System.IAsyncResult BeginSetSynchronizationPoint(SetSynchronizationPointRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSynchronizationPoint(request, callback, asyncState);
        }

        /// <remarks/>
        public SetSynchronizationPointResponse EndSetSynchronizationPoint(System.IAsyncResult result) {
            return base.Channel.EndSetSynchronizationPoint(result);
        }
        
        /// <remarks/>
        private System.IAsyncResult OnBeginSetSynchronizationPoint(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetSynchronizationPointRequest request = ((SetSynchronizationPointRequest)(inValues[0]));
            return this.BeginSetSynchronizationPoint(request, callback, asyncState);
        }
        
        /// <remarks/>
        private object[] OnEndSetSynchronizationPoint(System.IAsyncResult result) {
            SetSynchronizationPointResponse retVal = this.EndSetSynchronizationPoint(result);
            return new object[] {
                    retVal};
        }
        
        /// <remarks/>
        private void OnSetSynchronizationPointCompleted(object state) {
            if ((this.setSynchronizationPointHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.setSynchronizationPointHandler(this, new SetSynchronizationPointCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void SetSynchronizationPointAsync(SetSynchronizationPointRequest request) {
            this.SetSynchronizationPointAsync(request, null);
        }
        
        /// <remarks/>
        public void SetSynchronizationPointAsync(SetSynchronizationPointRequest request, object userState) {
            if ((this.onBeginSetSynchronizationPointDelegate == null)) {
                this.onBeginSetSynchronizationPointDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginSetSynchronizationPoint);
            }
            if ((this.onEndSetSynchronizationPointDelegate == null)) {
                this.onEndSetSynchronizationPointDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndSetSynchronizationPoint);
            }
            if ((this.onSetSynchronizationPointCompletedDelegate == null)) {
                this.onSetSynchronizationPointCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSynchronizationPointCompleted);
            }
            base.InvokeAsync(this.onBeginSetSynchronizationPointDelegate, new object[] {
                        request}, this.onEndSetSynchronizationPointDelegate, this.onSetSynchronizationPointCompletedDelegate, userState);
        }

        /// <remarks/>
        public GetSnapshotUriResponse GetSnapshotUri(GetSnapshotUriRequest request) {
            return base.Channel.GetSnapshotUri(request);
        }

        /// <remarks/>
        public System.IAsyncResult BeginGetSnapshotUri(GetSnapshotUriRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSnapshotUri(request, callback, asyncState);
        }

        /// <remarks/>
        public GetSnapshotUriResponse EndGetSnapshotUri(System.IAsyncResult result) {
            return base.Channel.EndGetSnapshotUri(result);
        }
        
        /// <remarks/>
        private System.IAsyncResult OnBeginGetSnapshotUri(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetSnapshotUriRequest request = ((GetSnapshotUriRequest)(inValues[0]));
            return this.BeginGetSnapshotUri(request, callback, asyncState);
        }
        
        /// <remarks/>
        private object[] OnEndGetSnapshotUri(System.IAsyncResult result) {
            GetSnapshotUriResponse retVal = this.EndGetSnapshotUri(result);
            return new object[] {
                    retVal};
        }
        
        /// <remarks/>
        private void OnGetSnapshotUriCompleted(object state) {
            if ((this.snapshotUriHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.snapshotUriHandler(this, new GetSnapshotUriCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetSnapshotUriAsync(GetSnapshotUriRequest request) {
            this.GetSnapshotUriAsync(request, null);
        }
        
        /// <remarks/>
        public void GetSnapshotUriAsync(GetSnapshotUriRequest request, object userState) {
            if ((this.onBeginGetSnapshotUriDelegate == null)) {
                this.onBeginGetSnapshotUriDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetSnapshotUri);
            }
            if ((this.onEndGetSnapshotUriDelegate == null)) {
                this.onEndGetSnapshotUriDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetSnapshotUri);
            }
            if ((this.onGetSnapshotUriCompletedDelegate == null)) {
                this.onGetSnapshotUriCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSnapshotUriCompleted);
            }
            base.InvokeAsync(this.onBeginGetSnapshotUriDelegate, new object[] {
                        request}, this.onEndGetSnapshotUriDelegate, this.onGetSnapshotUriCompletedDelegate, userState);
        }
    }
}

namespace onvif10_analytics {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateRulesResponse", WrapperNamespace="http://www.onvif.org/ver20/analytics/wsdl", IsWrapped=true)]
    public class CreateRulesResponse {
        public CreateRulesResponse() {
        }
    }
}
