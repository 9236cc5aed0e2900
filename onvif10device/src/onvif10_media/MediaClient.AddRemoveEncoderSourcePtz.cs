namespace onvif10_media {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {
        
        public void GetProfilesAsync(GetProfilesRequest request, object userState) {
            if ((this.onBeginGetProfilesDelegate == null)) {
                this.onBeginGetProfilesDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginGetProfiles);
            }
            if ((this.onEndGetProfilesDelegate == null)) {
                this.onEndGetProfilesDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndGetProfiles);
            }
            if ((this.onGetProfilesCompletedDelegate == null)) {
                this.onGetProfilesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProfilesCompleted);
            }
            base.InvokeAsync(this.onBeginGetProfilesDelegate, new object[] {
                        request}, this.onEndGetProfilesDelegate, this.onGetProfilesCompletedDelegate, userState);
        }

        public AddVideoEncoderConfigurationResponse AddVideoEncoderConfiguration(AddVideoEncoderConfigurationRequest request) {
            return base.Channel.AddVideoEncoderConfiguration(request);
        }
        
        public System.IAsyncResult BeginAddVideoEncoderConfiguration(AddVideoEncoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddVideoEncoderConfiguration(request, callback, asyncState);
        }
        
        public AddVideoEncoderConfigurationResponse EndAddVideoEncoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndAddVideoEncoderConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddVideoEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddVideoEncoderConfigurationRequest request = ((AddVideoEncoderConfigurationRequest)(inValues[0]));
            return this.BeginAddVideoEncoderConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndAddVideoEncoderConfiguration(System.IAsyncResult result) {
            AddVideoEncoderConfigurationResponse retVal = this.EndAddVideoEncoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddVideoEncoderConfigurationCompleted(object state) {
            if ((this.addVideoEncoderConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.addVideoEncoderConfigurationCompletedHandler(this, new AddVideoEncoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddVideoEncoderConfigurationAsync(AddVideoEncoderConfigurationRequest request) {
            this.AddVideoEncoderConfigurationAsync(request, null);
        }
        
        public void AddVideoEncoderConfigurationAsync(AddVideoEncoderConfigurationRequest request, object userState) {
            if ((this.onBeginAddVideoEncoderConfigurationDelegate == null)) {
                this.onBeginAddVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddVideoEncoderConfiguration);
            }
            if ((this.onEndAddVideoEncoderConfigurationDelegate == null)) {
                this.onEndAddVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddVideoEncoderConfiguration);
            }
            if ((this.onAddVideoEncoderConfigurationCompletedDelegate == null)) {
                this.onAddVideoEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddVideoEncoderConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginAddVideoEncoderConfigurationDelegate, new object[] {
                        request}, this.onEndAddVideoEncoderConfigurationDelegate, this.onAddVideoEncoderConfigurationCompletedDelegate, userState);
        }
        
        public RemoveVideoEncoderConfigurationResponse RemoveVideoEncoderConfiguration(RemoveVideoEncoderConfigurationRequest request) {
            return base.Channel.RemoveVideoEncoderConfiguration(request);
        }
        
        public System.IAsyncResult BeginRemoveVideoEncoderConfiguration(RemoveVideoEncoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveVideoEncoderConfiguration(request, callback, asyncState);
        }
        
        public RemoveVideoEncoderConfigurationResponse EndRemoveVideoEncoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndRemoveVideoEncoderConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemoveVideoEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoveVideoEncoderConfigurationRequest request = ((RemoveVideoEncoderConfigurationRequest)(inValues[0]));
            return this.BeginRemoveVideoEncoderConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndRemoveVideoEncoderConfiguration(System.IAsyncResult result) {
            RemoveVideoEncoderConfigurationResponse retVal = this.EndRemoveVideoEncoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveVideoEncoderConfigurationCompleted(object state) {
            if ((this.removeVideoEncoderConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.removeVideoEncoderConfigurationCompletedHandler(this, new RemoveVideoEncoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveVideoEncoderConfigurationAsync(RemoveVideoEncoderConfigurationRequest request) {
            this.RemoveVideoEncoderConfigurationAsync(request, null);
        }
        
        public void RemoveVideoEncoderConfigurationAsync(RemoveVideoEncoderConfigurationRequest request, object userState) {
            if ((this.onBeginRemoveVideoEncoderConfigurationDelegate == null)) {
                this.onBeginRemoveVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemoveVideoEncoderConfiguration);
            }
            if ((this.onEndRemoveVideoEncoderConfigurationDelegate == null)) {
                this.onEndRemoveVideoEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemoveVideoEncoderConfiguration);
            }
            if ((this.onRemoveVideoEncoderConfigurationCompletedDelegate == null)) {
                this.onRemoveVideoEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveVideoEncoderConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveVideoEncoderConfigurationDelegate, new object[] {
                        request}, this.onEndRemoveVideoEncoderConfigurationDelegate, this.onRemoveVideoEncoderConfigurationCompletedDelegate, userState);
        }
        
        public AddVideoSourceConfigurationResponse AddVideoSourceConfiguration(AddVideoSourceConfigurationRequest request) {
            return base.Channel.AddVideoSourceConfiguration(request);
        }
        
        public System.IAsyncResult BeginAddVideoSourceConfiguration(AddVideoSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddVideoSourceConfiguration(request, callback, asyncState);
        }
        
        public AddVideoSourceConfigurationResponse EndAddVideoSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndAddVideoSourceConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddVideoSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddVideoSourceConfigurationRequest request = ((AddVideoSourceConfigurationRequest)(inValues[0]));
            return this.BeginAddVideoSourceConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndAddVideoSourceConfiguration(System.IAsyncResult result) {
            AddVideoSourceConfigurationResponse retVal = this.EndAddVideoSourceConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddVideoSourceConfigurationCompleted(object state) {
            if ((this.addVideoSourceConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.addVideoSourceConfigurationCompletedHandler(this, new AddVideoSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddVideoSourceConfigurationAsync(AddVideoSourceConfigurationRequest request) {
            this.AddVideoSourceConfigurationAsync(request, null);
        }
        
        public void AddVideoSourceConfigurationAsync(AddVideoSourceConfigurationRequest request, object userState) {
            if ((this.onBeginAddVideoSourceConfigurationDelegate == null)) {
                this.onBeginAddVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddVideoSourceConfiguration);
            }
            if ((this.onEndAddVideoSourceConfigurationDelegate == null)) {
                this.onEndAddVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddVideoSourceConfiguration);
            }
            if ((this.onAddVideoSourceConfigurationCompletedDelegate == null)) {
                this.onAddVideoSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddVideoSourceConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginAddVideoSourceConfigurationDelegate, new object[] {
                        request}, this.onEndAddVideoSourceConfigurationDelegate, this.onAddVideoSourceConfigurationCompletedDelegate, userState);
        }
        
        public RemoveVideoSourceConfigurationResponse RemoveVideoSourceConfiguration(RemoveVideoSourceConfigurationRequest request) {
            return base.Channel.RemoveVideoSourceConfiguration(request);
        }
        
        public System.IAsyncResult BeginRemoveVideoSourceConfiguration(RemoveVideoSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveVideoSourceConfiguration(request, callback, asyncState);
        }
        
        public RemoveVideoSourceConfigurationResponse EndRemoveVideoSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndRemoveVideoSourceConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemoveVideoSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoveVideoSourceConfigurationRequest request = ((RemoveVideoSourceConfigurationRequest)(inValues[0]));
            return this.BeginRemoveVideoSourceConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndRemoveVideoSourceConfiguration(System.IAsyncResult result) {
            RemoveVideoSourceConfigurationResponse retVal = this.EndRemoveVideoSourceConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveVideoSourceConfigurationCompleted(object state) {
            if ((this.removeVideoSourceConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.removeVideoSourceConfigurationCompletedHandler(this, new RemoveVideoSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveVideoSourceConfigurationAsync(RemoveVideoSourceConfigurationRequest request) {
            this.RemoveVideoSourceConfigurationAsync(request, null);
        }
        
        public void RemoveVideoSourceConfigurationAsync(RemoveVideoSourceConfigurationRequest request, object userState) {
            if ((this.onBeginRemoveVideoSourceConfigurationDelegate == null)) {
                this.onBeginRemoveVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemoveVideoSourceConfiguration);
            }
            if ((this.onEndRemoveVideoSourceConfigurationDelegate == null)) {
                this.onEndRemoveVideoSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemoveVideoSourceConfiguration);
            }
            if ((this.onRemoveVideoSourceConfigurationCompletedDelegate == null)) {
                this.onRemoveVideoSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveVideoSourceConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveVideoSourceConfigurationDelegate, new object[] {
                        request}, this.onEndRemoveVideoSourceConfigurationDelegate, this.onRemoveVideoSourceConfigurationCompletedDelegate, userState);
        }
        
        public AddAudioEncoderConfigurationResponse AddAudioEncoderConfiguration(AddAudioEncoderConfigurationRequest request) {
            return base.Channel.AddAudioEncoderConfiguration(request);
        }
        
        public System.IAsyncResult BeginAddAudioEncoderConfiguration(AddAudioEncoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddAudioEncoderConfiguration(request, callback, asyncState);
        }
        
        public AddAudioEncoderConfigurationResponse EndAddAudioEncoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndAddAudioEncoderConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddAudioEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddAudioEncoderConfigurationRequest request = ((AddAudioEncoderConfigurationRequest)(inValues[0]));
            return this.BeginAddAudioEncoderConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndAddAudioEncoderConfiguration(System.IAsyncResult result) {
            AddAudioEncoderConfigurationResponse retVal = this.EndAddAudioEncoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddAudioEncoderConfigurationCompleted(object state) {
            if ((this.addAudioEncoderConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.addAudioEncoderConfigurationCompletedHandler(this, new AddAudioEncoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddAudioEncoderConfigurationAsync(AddAudioEncoderConfigurationRequest request) {
            this.AddAudioEncoderConfigurationAsync(request, null);
        }
        
        public void AddAudioEncoderConfigurationAsync(AddAudioEncoderConfigurationRequest request, object userState) {
            if ((this.onBeginAddAudioEncoderConfigurationDelegate == null)) {
                this.onBeginAddAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddAudioEncoderConfiguration);
            }
            if ((this.onEndAddAudioEncoderConfigurationDelegate == null)) {
                this.onEndAddAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddAudioEncoderConfiguration);
            }
            if ((this.onAddAudioEncoderConfigurationCompletedDelegate == null)) {
                this.onAddAudioEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAudioEncoderConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginAddAudioEncoderConfigurationDelegate, new object[] {
                        request}, this.onEndAddAudioEncoderConfigurationDelegate, this.onAddAudioEncoderConfigurationCompletedDelegate, userState);
        }
        
        public RemoveAudioEncoderConfigurationResponse RemoveAudioEncoderConfiguration(RemoveAudioEncoderConfigurationRequest request) {
            return base.Channel.RemoveAudioEncoderConfiguration(request);
        }
        
        public System.IAsyncResult BeginRemoveAudioEncoderConfiguration(RemoveAudioEncoderConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveAudioEncoderConfiguration(request, callback, asyncState);
        }
        
        public RemoveAudioEncoderConfigurationResponse EndRemoveAudioEncoderConfiguration(System.IAsyncResult result) {
            return base.Channel.EndRemoveAudioEncoderConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemoveAudioEncoderConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoveAudioEncoderConfigurationRequest request = ((RemoveAudioEncoderConfigurationRequest)(inValues[0]));
            return this.BeginRemoveAudioEncoderConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndRemoveAudioEncoderConfiguration(System.IAsyncResult result) {
            RemoveAudioEncoderConfigurationResponse retVal = this.EndRemoveAudioEncoderConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveAudioEncoderConfigurationCompleted(object state) {
            if ((this.removeAudioEncoderConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.removeAudioEncoderConfigurationCompletedHandler(this, new RemoveAudioEncoderConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveAudioEncoderConfigurationAsync(RemoveAudioEncoderConfigurationRequest request) {
            this.RemoveAudioEncoderConfigurationAsync(request, null);
        }
        
        public void RemoveAudioEncoderConfigurationAsync(RemoveAudioEncoderConfigurationRequest request, object userState) {
            if ((this.onBeginRemoveAudioEncoderConfigurationDelegate == null)) {
                this.onBeginRemoveAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemoveAudioEncoderConfiguration);
            }
            if ((this.onEndRemoveAudioEncoderConfigurationDelegate == null)) {
                this.onEndRemoveAudioEncoderConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemoveAudioEncoderConfiguration);
            }
            if ((this.onRemoveAudioEncoderConfigurationCompletedDelegate == null)) {
                this.onRemoveAudioEncoderConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveAudioEncoderConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveAudioEncoderConfigurationDelegate, new object[] {
                        request}, this.onEndRemoveAudioEncoderConfigurationDelegate, this.onRemoveAudioEncoderConfigurationCompletedDelegate, userState);
        }
        
        public AddAudioSourceConfigurationResponse AddAudioSourceConfiguration(AddAudioSourceConfigurationRequest request) {
            return base.Channel.AddAudioSourceConfiguration(request);
        }
        
        public System.IAsyncResult BeginAddAudioSourceConfiguration(AddAudioSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddAudioSourceConfiguration(request, callback, asyncState);
        }
        
        public AddAudioSourceConfigurationResponse EndAddAudioSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndAddAudioSourceConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddAudioSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddAudioSourceConfigurationRequest request = ((AddAudioSourceConfigurationRequest)(inValues[0]));
            return this.BeginAddAudioSourceConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndAddAudioSourceConfiguration(System.IAsyncResult result) {
            AddAudioSourceConfigurationResponse retVal = this.EndAddAudioSourceConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddAudioSourceConfigurationCompleted(object state) {
            if ((this.addAudioSourceConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.addAudioSourceConfigurationCompletedHandler(this, new AddAudioSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddAudioSourceConfigurationAsync(AddAudioSourceConfigurationRequest request) {
            this.AddAudioSourceConfigurationAsync(request, null);
        }
        
        public void AddAudioSourceConfigurationAsync(AddAudioSourceConfigurationRequest request, object userState) {
            if ((this.onBeginAddAudioSourceConfigurationDelegate == null)) {
                this.onBeginAddAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddAudioSourceConfiguration);
            }
            if ((this.onEndAddAudioSourceConfigurationDelegate == null)) {
                this.onEndAddAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddAudioSourceConfiguration);
            }
            if ((this.onAddAudioSourceConfigurationCompletedDelegate == null)) {
                this.onAddAudioSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddAudioSourceConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginAddAudioSourceConfigurationDelegate, new object[] {
                        request}, this.onEndAddAudioSourceConfigurationDelegate, this.onAddAudioSourceConfigurationCompletedDelegate, userState);
        }
        
        public RemoveAudioSourceConfigurationResponse RemoveAudioSourceConfiguration(RemoveAudioSourceConfigurationRequest request) {
            return base.Channel.RemoveAudioSourceConfiguration(request);
        }
        
        public System.IAsyncResult BeginRemoveAudioSourceConfiguration(RemoveAudioSourceConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveAudioSourceConfiguration(request, callback, asyncState);
        }
        
        public RemoveAudioSourceConfigurationResponse EndRemoveAudioSourceConfiguration(System.IAsyncResult result) {
            return base.Channel.EndRemoveAudioSourceConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemoveAudioSourceConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemoveAudioSourceConfigurationRequest request = ((RemoveAudioSourceConfigurationRequest)(inValues[0]));
            return this.BeginRemoveAudioSourceConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndRemoveAudioSourceConfiguration(System.IAsyncResult result) {
            RemoveAudioSourceConfigurationResponse retVal = this.EndRemoveAudioSourceConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveAudioSourceConfigurationCompleted(object state) {
            if ((this.removeAudioSourceConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.removeAudioSourceConfigurationCompletedHandler(this, new RemoveAudioSourceConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveAudioSourceConfigurationAsync(RemoveAudioSourceConfigurationRequest request) {
            this.RemoveAudioSourceConfigurationAsync(request, null);
        }
        
        public void RemoveAudioSourceConfigurationAsync(RemoveAudioSourceConfigurationRequest request, object userState) {
            if ((this.onBeginRemoveAudioSourceConfigurationDelegate == null)) {
                this.onBeginRemoveAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginRemoveAudioSourceConfiguration);
            }
            if ((this.onEndRemoveAudioSourceConfigurationDelegate == null)) {
                this.onEndRemoveAudioSourceConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndRemoveAudioSourceConfiguration);
            }
            if ((this.onRemoveAudioSourceConfigurationCompletedDelegate == null)) {
                this.onRemoveAudioSourceConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveAudioSourceConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveAudioSourceConfigurationDelegate, new object[] {
                        request}, this.onEndRemoveAudioSourceConfigurationDelegate, this.onRemoveAudioSourceConfigurationCompletedDelegate, userState);
        }
        
        public AddPTZConfigurationResponse AddPTZConfiguration(AddPTZConfigurationRequest request) {
            return base.Channel.AddPTZConfiguration(request);
        }
        
        public System.IAsyncResult BeginAddPTZConfiguration(AddPTZConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddPTZConfiguration(request, callback, asyncState);
        }
        
        public AddPTZConfigurationResponse EndAddPTZConfiguration(System.IAsyncResult result) {
            return base.Channel.EndAddPTZConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginAddPTZConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            AddPTZConfigurationRequest request = ((AddPTZConfigurationRequest)(inValues[0]));
            return this.BeginAddPTZConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndAddPTZConfiguration(System.IAsyncResult result) {
            AddPTZConfigurationResponse retVal = this.EndAddPTZConfiguration(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddPTZConfigurationCompleted(object state) {
            if ((this.addPtzConfigurationCompletedHandler != null)) {
                System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Media>.InvokeAsyncCompletedEventArgs)(state));
                this.addPtzConfigurationCompletedHandler(this, new AddPTZConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddPTZConfigurationAsync(AddPTZConfigurationRequest request) {
            this.AddPTZConfigurationAsync(request, null);
        }
        
        public void AddPTZConfigurationAsync(AddPTZConfigurationRequest request, object userState) {
            if ((this.onBeginAddPTZConfigurationDelegate == null)) {
                this.onBeginAddPTZConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.BeginOperationDelegate(this.OnBeginAddPTZConfiguration);
            }
            if ((this.onEndAddPTZConfigurationDelegate == null)) {
                this.onEndAddPTZConfigurationDelegate = new System.ServiceModel.ClientBase<Media>.EndOperationDelegate(this.OnEndAddPTZConfiguration);
            }
            if ((this.onAddPTZConfigurationCompletedDelegate == null)) {
                this.onAddPTZConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddPTZConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginAddPTZConfigurationDelegate, new object[] {
                        request}, this.onEndAddPTZConfigurationDelegate, this.onAddPTZConfigurationCompletedDelegate, userState);
        }
        
        public RemovePTZConfigurationResponse RemovePTZConfiguration(RemovePTZConfigurationRequest request) {
            return base.Channel.RemovePTZConfiguration(request);
        }
        
        public System.IAsyncResult BeginRemovePTZConfiguration(RemovePTZConfigurationRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemovePTZConfiguration(request, callback, asyncState);
        }
        
        public RemovePTZConfigurationResponse EndRemovePTZConfiguration(System.IAsyncResult result) {
            return base.Channel.EndRemovePTZConfiguration(result);
        }
        
        private System.IAsyncResult OnBeginRemovePTZConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RemovePTZConfigurationRequest request = ((RemovePTZConfigurationRequest)(inValues[0]));
            return this.BeginRemovePTZConfiguration(request, callback, asyncState);
        }
        
        private object[] OnEndRemovePTZConfiguration(System.IAsyncResult result) {
            RemovePTZConfigurationResponse retVal = this.EndRemovePTZConfiguration(result);
            return new object[] {
                    retVal};
        }
    }
}
