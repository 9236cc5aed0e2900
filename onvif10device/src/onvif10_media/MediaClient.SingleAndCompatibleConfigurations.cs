namespace onvif10_media {
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {

        #region Asynchronous operations

        #region GetVideoEncoderConfiguration
        public void GetVideoEncoderConfigurationAsync(GetVideoEncoderConfigurationRequest request, object userState) {
            if ((this.onBeginGetVideoEncoderConfigurationDelegate == null)) {
                this.onBeginGetVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoEncoderConfiguration);
            }
            if ((this.onEndGetVideoEncoderConfigurationDelegate == null)) {
                this.onEndGetVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoEncoderConfiguration);
            }
            if ((this.onGetVideoEncoderConfigurationCompletedDelegate == null)) {
                this.onGetVideoEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoEncoderConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoEncoderConfigurationDelegate, new object[] {
                    request}, this.onEndGetVideoEncoderConfigurationDelegate, this.onGetVideoEncoderConfigurationCompletedDelegate, userState);
        }
        #endregion

        #region GetAudioSourceConfiguration
        public GetAudioSourceConfigurationResponse GetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request) {
            return base.Channel.GetAudioSourceConfiguration(request);
        }

        public System.IAsyncResult BeginGetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioSourceConfiguration(request, callback, asyncState);
        }

        public GetAudioSourceConfigurationResponse EndGetAudioSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetAudioSourceConfiguration(result);
        }

        private System.IAsyncResult OnBeginGetAudioSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioSourceConfigurationRequest request = ((GetAudioSourceConfigurationRequest)(inValues[0]));
            return this.BeginGetAudioSourceConfiguration(request, callback, asyncState);
        }

        private object[] OnEndGetAudioSourceConfiguration(System.IAsyncResult result) {
            GetAudioSourceConfigurationResponse retVal = this.EndGetAudioSourceConfiguration(result);
            return new object[] {
                    retVal};
        }

        private void OnGetAudioSourceConfigurationCompleted(object state) {
            if ((this.getAudioSourceConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.getAudioSourceConfigurationCompletedHandler(this, new GetAudioSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetAudioSourceConfigurationAsync(GetAudioSourceConfigurationRequest request) {
            this.GetAudioSourceConfigurationAsync(request, null);
        }

        public void GetAudioSourceConfigurationAsync(GetAudioSourceConfigurationRequest request, object userState) {
            if ((this.onBeginGetAudioSourceConfigurationDelegate == null)) {
                this.onBeginGetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioSourceConfiguration);
            }
            if ((this.onEndGetAudioSourceConfigurationDelegate == null)) {
                this.onEndGetAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioSourceConfiguration);
            }
            if ((this.onGetAudioSourceConfigurationCompletedDelegate == null)) {
                this.onGetAudioSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioSourceConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioSourceConfigurationDelegate, new object[] {
                    request}, this.onEndGetAudioSourceConfigurationDelegate, this.onGetAudioSourceConfigurationCompletedDelegate, userState);
        }
        #endregion

        #region GetAudioEncoderConfiguration
        public GetAudioEncoderConfigurationResponse GetAudioEncoderConfiguration(GetAudioEncoderConfigurationRequest request) {
            return base.Channel.GetAudioEncoderConfiguration(request);
        }

        public System.IAsyncResult BeginGetAudioEncoderConfiguration(GetAudioEncoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioEncoderConfiguration(request, callback, asyncState);
        }

        public GetAudioEncoderConfigurationResponse EndGetAudioEncoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetAudioEncoderConfiguration(result);
        }

        private System.IAsyncResult OnBeginGetAudioEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioEncoderConfigurationRequest request = ((GetAudioEncoderConfigurationRequest)(inValues[0]));
            return this.BeginGetAudioEncoderConfiguration(request, callback, asyncState);
        }

        private object[] OnEndGetAudioEncoderConfiguration(System.IAsyncResult result) {
            GetAudioEncoderConfigurationResponse retVal = this.EndGetAudioEncoderConfiguration(result);
            return new object[] {
                    retVal};
        }

        private void OnGetAudioEncoderConfigurationCompleted(object state) {
            if ((this.getAudioEncoderConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.getAudioEncoderConfigurationCompletedHandler(this, new GetAudioEncoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetAudioEncoderConfigurationAsync(GetAudioEncoderConfigurationRequest request) {
            this.GetAudioEncoderConfigurationAsync(request, null);
        }

        public void GetAudioEncoderConfigurationAsync(GetAudioEncoderConfigurationRequest request, object userState) {
            if ((this.onBeginGetAudioEncoderConfigurationDelegate == null)) {
                this.onBeginGetAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioEncoderConfiguration);
            }
            if ((this.onEndGetAudioEncoderConfigurationDelegate == null)) {
                this.onEndGetAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioEncoderConfiguration);
            }
            if ((this.onGetAudioEncoderConfigurationCompletedDelegate == null)) {
                this.onGetAudioEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioEncoderConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioEncoderConfigurationDelegate, new object[] {
                    request}, this.onEndGetAudioEncoderConfigurationDelegate, this.onGetAudioEncoderConfigurationCompletedDelegate, userState);
        }
        #endregion

        #region GetVideoAnalyticsConfiguration
        public GetVideoAnalyticsConfigurationResponse GetVideoAnalyticsConfiguration(GetVideoAnalyticsConfigurationRequest request) {
            return base.Channel.GetVideoAnalyticsConfiguration(request);
        }

        public System.IAsyncResult BeginGetVideoAnalyticsConfiguration(GetVideoAnalyticsConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetVideoAnalyticsConfiguration(request, callback, asyncState);
        }

        public GetVideoAnalyticsConfigurationResponse EndGetVideoAnalyticsConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetVideoAnalyticsConfiguration(result);
        }

        private System.IAsyncResult OnBeginGetVideoAnalyticsConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetVideoAnalyticsConfigurationRequest request = ((GetVideoAnalyticsConfigurationRequest)(inValues[0]));
            return this.BeginGetVideoAnalyticsConfiguration(request, callback, asyncState);
        }

        private object[] OnEndGetVideoAnalyticsConfiguration(System.IAsyncResult result) {
            GetVideoAnalyticsConfigurationResponse retVal = this.EndGetVideoAnalyticsConfiguration(result);
            return new object[] {
                    retVal};
        }

        private void OnGetVideoAnalyticsConfigurationCompleted(object state) {
            if ((this.getVideoAnalyticsConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.getVideoAnalyticsConfigurationCompletedHandler(this, new GetVideoAnalyticsConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetVideoAnalyticsConfigurationAsync(GetVideoAnalyticsConfigurationRequest request) {
            this.GetVideoAnalyticsConfigurationAsync(request, null);
        }

        public void GetVideoAnalyticsConfigurationAsync(GetVideoAnalyticsConfigurationRequest request, object userState) {
            if ((this.onBeginGetVideoAnalyticsConfigurationDelegate == null)) {
                this.onBeginGetVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetVideoAnalyticsConfiguration);
            }
            if ((this.onEndGetVideoAnalyticsConfigurationDelegate == null)) {
                this.onEndGetVideoAnalyticsConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetVideoAnalyticsConfiguration);
            }
            if ((this.onGetVideoAnalyticsConfigurationCompletedDelegate == null)) {
                this.onGetVideoAnalyticsConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetVideoAnalyticsConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetVideoAnalyticsConfigurationDelegate, new object[] {
                    request}, this.onEndGetVideoAnalyticsConfigurationDelegate, this.onGetVideoAnalyticsConfigurationCompletedDelegate, userState);
        }
        #endregion

        #region GetMetadataConfiguration
        public GetMetadataConfigurationResponse GetMetadataConfiguration(GetMetadataConfigurationRequest request) {
            return base.Channel.GetMetadataConfiguration(request);
        }

        public System.IAsyncResult BeginGetMetadataConfiguration(GetMetadataConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMetadataConfiguration(request, callback, asyncState);
        }

        public GetMetadataConfigurationResponse EndGetMetadataConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetMetadataConfiguration(result);
        }

        private System.IAsyncResult OnBeginGetMetadataConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetMetadataConfigurationRequest request = ((GetMetadataConfigurationRequest)(inValues[0]));
            return this.BeginGetMetadataConfiguration(request, callback, asyncState);
        }

        private object[] OnEndGetMetadataConfiguration(System.IAsyncResult result) {
            GetMetadataConfigurationResponse retVal = this.EndGetMetadataConfiguration(result);
            return new object[] {
                    retVal};
        }

        private void OnGetMetadataConfigurationCompleted(object state) {
            if ((this.getMetadataConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.getMetadataConfigurationCompletedHandler(this, new GetMetadataConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetMetadataConfigurationAsync(GetMetadataConfigurationRequest request) {
            this.GetMetadataConfigurationAsync(request, null);
        }

        public void GetMetadataConfigurationAsync(GetMetadataConfigurationRequest request, object userState) {
            if ((this.onBeginGetMetadataConfigurationDelegate == null)) {
                this.onBeginGetMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetMetadataConfiguration);
            }
            if ((this.onEndGetMetadataConfigurationDelegate == null)) {
                this.onEndGetMetadataConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetMetadataConfiguration);
            }
            if ((this.onGetMetadataConfigurationCompletedDelegate == null)) {
                this.onGetMetadataConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMetadataConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetMetadataConfigurationDelegate, new object[] {
                    request}, this.onEndGetMetadataConfigurationDelegate, this.onGetMetadataConfigurationCompletedDelegate, userState);
        }
        #endregion

        #region GetAudioOutputConfiguration
        public GetAudioOutputConfigurationResponse GetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request) {
            return base.Channel.GetAudioOutputConfiguration(request);
        }

        public System.IAsyncResult BeginGetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioOutputConfiguration(request, callback, asyncState);
        }

        public GetAudioOutputConfigurationResponse EndGetAudioOutputConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetAudioOutputConfiguration(result);
        }

        private System.IAsyncResult OnBeginGetAudioOutputConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioOutputConfigurationRequest request = ((GetAudioOutputConfigurationRequest)(inValues[0]));
            return this.BeginGetAudioOutputConfiguration(request, callback, asyncState);
        }

        private object[] OnEndGetAudioOutputConfiguration(System.IAsyncResult result) {
            GetAudioOutputConfigurationResponse retVal = this.EndGetAudioOutputConfiguration(result);
            return new object[] {
                    retVal};
        }

        private void OnGetAudioOutputConfigurationCompleted(object state) {
            if ((this.getAudioOutputConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.getAudioOutputConfigurationCompletedHandler(this, new GetAudioOutputConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetAudioOutputConfigurationAsync(GetAudioOutputConfigurationRequest request) {
            this.GetAudioOutputConfigurationAsync(request, null);
        }

        public void GetAudioOutputConfigurationAsync(GetAudioOutputConfigurationRequest request, object userState) {
            if ((this.onBeginGetAudioOutputConfigurationDelegate == null)) {
                this.onBeginGetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioOutputConfiguration);
            }
            if ((this.onEndGetAudioOutputConfigurationDelegate == null)) {
                this.onEndGetAudioOutputConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioOutputConfiguration);
            }
            if ((this.onGetAudioOutputConfigurationCompletedDelegate == null)) {
                this.onGetAudioOutputConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioOutputConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioOutputConfigurationDelegate, new object[] {
                    request}, this.onEndGetAudioOutputConfigurationDelegate, this.onGetAudioOutputConfigurationCompletedDelegate, userState);
        }
        #endregion

        #region GetAudioDecoderConfiguration
        public GetAudioDecoderConfigurationResponse GetAudioDecoderConfiguration(GetAudioDecoderConfigurationRequest request) {
            return base.Channel.GetAudioDecoderConfiguration(request);
        }

        public System.IAsyncResult BeginGetAudioDecoderConfiguration(GetAudioDecoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAudioDecoderConfiguration(request, callback, asyncState);
        }

        public GetAudioDecoderConfigurationResponse EndGetAudioDecoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndGetAudioDecoderConfiguration(result);
        }

        private System.IAsyncResult OnBeginGetAudioDecoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetAudioDecoderConfigurationRequest request = ((GetAudioDecoderConfigurationRequest)(inValues[0]));
            return this.BeginGetAudioDecoderConfiguration(request, callback, asyncState);
        }

        private object[] OnEndGetAudioDecoderConfiguration(System.IAsyncResult result) {
            GetAudioDecoderConfigurationResponse retVal = this.EndGetAudioDecoderConfiguration(result);
            return new object[] {
                    retVal};
        }

        private void OnGetAudioDecoderConfigurationCompleted(object state) {
            if ((this.getAudioDecoderConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.getAudioDecoderConfigurationCompletedHandler(this, new GetAudioDecoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetAudioDecoderConfigurationAsync(GetAudioDecoderConfigurationRequest request) {
            this.GetAudioDecoderConfigurationAsync(request, null);
        }

        public void GetAudioDecoderConfigurationAsync(GetAudioDecoderConfigurationRequest request, object userState) {
            if ((this.onBeginGetAudioDecoderConfigurationDelegate == null)) {
                this.onBeginGetAudioDecoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetAudioDecoderConfiguration);
            }
            if ((this.onEndGetAudioDecoderConfigurationDelegate == null)) {
                this.onEndGetAudioDecoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetAudioDecoderConfiguration);
            }
            if ((this.onGetAudioDecoderConfigurationCompletedDelegate == null)) {
                this.onGetAudioDecoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAudioDecoderConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetAudioDecoderConfigurationDelegate, new object[] {
                    request}, this.onEndGetAudioDecoderConfigurationDelegate, this.onGetAudioDecoderConfigurationCompletedDelegate, userState);
        }
        #endregion

        #region GetCompatibleVideoEncoderConfigurations
        public GetCompatibleVideoEncoderConfigurationsResponse GetCompatibleVideoEncoderConfigurations(GetCompatibleVideoEncoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoEncoderConfigurations(request);
        }

        public System.IAsyncResult BeginGetCompatibleVideoEncoderConfigurations(GetCompatibleVideoEncoderConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleVideoEncoderConfigurations(request, callback, asyncState);
        }

        public GetCompatibleVideoEncoderConfigurationsResponse EndGetCompatibleVideoEncoderConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleVideoEncoderConfigurations(result);
        }

        private System.IAsyncResult OnBeginGetCompatibleVideoEncoderConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetCompatibleVideoEncoderConfigurationsRequest request = ((GetCompatibleVideoEncoderConfigurationsRequest)(inValues[0]));
            return this.BeginGetCompatibleVideoEncoderConfigurations(request, callback, asyncState);
        }

        private object[] OnEndGetCompatibleVideoEncoderConfigurations(System.IAsyncResult result) {
            GetCompatibleVideoEncoderConfigurationsResponse retVal = this.EndGetCompatibleVideoEncoderConfigurations(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCompatibleVideoEncoderConfigurationsCompleted(object state) {
            if ((this.GetCompatibleVideoEncoderConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleVideoEncoderConfigurationsCompleted(this, new GetCompatibleVideoEncoderConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCompatibleVideoEncoderConfigurationsAsync(GetCompatibleVideoEncoderConfigurationsRequest request) {
            this.GetCompatibleVideoEncoderConfigurationsAsync(request, null);
        }

        public void GetCompatibleVideoEncoderConfigurationsAsync(GetCompatibleVideoEncoderConfigurationsRequest request, object userState) {
            if ((this.onBeginGetCompatibleVideoEncoderConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleVideoEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleVideoEncoderConfigurations);
            }
            if ((this.onEndGetCompatibleVideoEncoderConfigurationsDelegate == null)) {
                this.onEndGetCompatibleVideoEncoderConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleVideoEncoderConfigurations);
            }
            if ((this.onGetCompatibleVideoEncoderConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleVideoEncoderConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleVideoEncoderConfigurationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCompatibleVideoEncoderConfigurationsDelegate, new object[] {
                    request}, this.onEndGetCompatibleVideoEncoderConfigurationsDelegate, this.onGetCompatibleVideoEncoderConfigurationsCompletedDelegate, userState);
        }
        #endregion

        #region GetCompatibleVideoSourceConfigurations
        public GetCompatibleVideoSourceConfigurationsResponse GetCompatibleVideoSourceConfigurations(GetCompatibleVideoSourceConfigurationsRequest request) {
            return base.Channel.GetCompatibleVideoSourceConfigurations(request);
        }

        public System.IAsyncResult BeginGetCompatibleVideoSourceConfigurations(GetCompatibleVideoSourceConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleVideoSourceConfigurations(request, callback, asyncState);
        }

        public GetCompatibleVideoSourceConfigurationsResponse EndGetCompatibleVideoSourceConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleVideoSourceConfigurations(result);
        }

        private System.IAsyncResult OnBeginGetCompatibleVideoSourceConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetCompatibleVideoSourceConfigurationsRequest request = ((GetCompatibleVideoSourceConfigurationsRequest)(inValues[0]));
            return this.BeginGetCompatibleVideoSourceConfigurations(request, callback, asyncState);
        }

        private object[] OnEndGetCompatibleVideoSourceConfigurations(System.IAsyncResult result) {
            GetCompatibleVideoSourceConfigurationsResponse retVal = this.EndGetCompatibleVideoSourceConfigurations(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCompatibleVideoSourceConfigurationsCompleted(object state) {
            if ((this.GetCompatibleVideoSourceConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleVideoSourceConfigurationsCompleted(this, new GetCompatibleVideoSourceConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCompatibleVideoSourceConfigurationsAsync(GetCompatibleVideoSourceConfigurationsRequest request) {
            this.GetCompatibleVideoSourceConfigurationsAsync(request, null);
        }

        public void GetCompatibleVideoSourceConfigurationsAsync(GetCompatibleVideoSourceConfigurationsRequest request, object userState) {
            if ((this.onBeginGetCompatibleVideoSourceConfigurationsDelegate == null)) {
                this.onBeginGetCompatibleVideoSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetCompatibleVideoSourceConfigurations);
            }
            if ((this.onEndGetCompatibleVideoSourceConfigurationsDelegate == null)) {
                this.onEndGetCompatibleVideoSourceConfigurationsDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetCompatibleVideoSourceConfigurations);
            }
            if ((this.onGetCompatibleVideoSourceConfigurationsCompletedDelegate == null)) {
                this.onGetCompatibleVideoSourceConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCompatibleVideoSourceConfigurationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCompatibleVideoSourceConfigurationsDelegate, new object[] {
                    request}, this.onEndGetCompatibleVideoSourceConfigurationsDelegate, this.onGetCompatibleVideoSourceConfigurationsCompletedDelegate, userState);
        }
        #endregion

        #region GetCompatibleAudioEncoderConfigurations
        public GetCompatibleAudioEncoderConfigurationsResponse GetCompatibleAudioEncoderConfigurations(GetCompatibleAudioEncoderConfigurationsRequest request) {
            return base.Channel.GetCompatibleAudioEncoderConfigurations(request);
        }

        public System.IAsyncResult BeginGetCompatibleAudioEncoderConfigurations(GetCompatibleAudioEncoderConfigurationsRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCompatibleAudioEncoderConfigurations(request, callback, asyncState);
        }

        public GetCompatibleAudioEncoderConfigurationsResponse EndGetCompatibleAudioEncoderConfigurations(System.IAsyncResult result) {
            return base.Channel.EndGetCompatibleAudioEncoderConfigurations(result);
        }

        private System.IAsyncResult OnBeginGetCompatibleAudioEncoderConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetCompatibleAudioEncoderConfigurationsRequest request = ((GetCompatibleAudioEncoderConfigurationsRequest)(inValues[0]));
            return this.BeginGetCompatibleAudioEncoderConfigurations(request, callback, asyncState);
        }

        private object[] OnEndGetCompatibleAudioEncoderConfigurations(System.IAsyncResult result) {
            GetCompatibleAudioEncoderConfigurationsResponse retVal = this.EndGetCompatibleAudioEncoderConfigurations(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCompatibleAudioEncoderConfigurationsCompleted(object state) {
            if ((this.GetCompatibleAudioEncoderConfigurationsCompleted != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCompatibleAudioEncoderConfigurationsCompleted(this, new GetCompatibleAudioEncoderConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCompatibleAudioEncoderConfigurationsAsync(GetCompatibleAudioEncoderConfigurationsRequest request) {
            this.GetCompatibleAudioEncoderConfigurationsAsync(request, null);
        }
        #endregion

        #endregion
    }
}
