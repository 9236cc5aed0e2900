namespace onvif10_receiver {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ReceiverPortClient : System.ServiceModel.ClientBase<ReceiverPort>, ReceiverPort {
        
        private System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate onBeginGetServiceCapabilitiesDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate onEndGetServiceCapabilitiesDelegate;
        
        private System.Threading.SendOrPostCallback onGetServiceCapabilitiesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate onBeginGetReceiversDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate onEndGetReceiversDelegate;
        
        private System.Threading.SendOrPostCallback onGetReceiversCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate onBeginGetReceiverDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate onEndGetReceiverDelegate;
        
        private System.Threading.SendOrPostCallback onGetReceiverCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate onBeginCreateReceiverDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate onEndCreateReceiverDelegate;
        
        private System.Threading.SendOrPostCallback onCreateReceiverCompletedDelegate;

        private System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate onBeginDeleteReceiverDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate onEndDeleteReceiverDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteReceiverCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate onBeginConfigureReceiverDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate onEndConfigureReceiverDelegate;
        
        private System.Threading.SendOrPostCallback onConfigureReceiverCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate onBeginSetReceiverModeDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate onEndSetReceiverModeDelegate;
        
        private System.Threading.SendOrPostCallback onSetReceiverModeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate onBeginGetReceiverStateDelegate;
        
        private System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate onEndGetReceiverStateDelegate;
        
        private System.Threading.SendOrPostCallback onGetReceiverStateCompletedDelegate;
        
        public ReceiverPortClient() {
        }
        
        public ReceiverPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ReceiverPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReceiverPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ReceiverPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<GetServiceCapabilitiesCompletedEventArgs> GetServiceCapabilitiesCompleted;
        
        public event System.EventHandler<GetReceiversCompletedEventArgs> GetReceiversCompleted;
        
        public event System.EventHandler<GetReceiverCompletedEventArgs> GetReceiverCompleted;
        
        public event System.EventHandler<CreateReceiverCompletedEventArgs> CreateReceiverCompleted;
        
        public event System.EventHandler<DeleteReceiverCompletedEventArgs> DeleteReceiverCompleted;
        
        public event System.EventHandler<ConfigureReceiverCompletedEventArgs> ConfigureReceiverCompleted;
        
        public event System.EventHandler<SetReceiverModeCompletedEventArgs> SetReceiverModeCompleted;
        
        public event System.EventHandler<GetReceiverStateCompletedEventArgs> GetReceiverStateCompleted;
        
        public GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request) {
            return base.Channel.GetServiceCapabilities(request);
        }
        
        public System.IAsyncResult BeginGetServiceCapabilities(GetServiceCapabilitiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServiceCapabilities(request, callback, asyncState);
        }
        
        public GetServiceCapabilitiesResponse EndGetServiceCapabilities(System.IAsyncResult result) {
            return base.Channel.EndGetServiceCapabilities(result);
        }
        
        private System.IAsyncResult OnBeginGetServiceCapabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetServiceCapabilitiesRequest request = ((GetServiceCapabilitiesRequest)(inValues[0]));
            return this.BeginGetServiceCapabilities(request, callback, asyncState);
        }
        
        private object[] OnEndGetServiceCapabilities(System.IAsyncResult result) {
            GetServiceCapabilitiesResponse retVal = this.EndGetServiceCapabilities(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetServiceCapabilitiesCompleted(object state) {
            if ((this.GetServiceCapabilitiesCompleted != null)) {
                System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetServiceCapabilitiesCompleted(this, new GetServiceCapabilitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServiceCapabilitiesAsync(GetServiceCapabilitiesRequest request) {
            this.GetServiceCapabilitiesAsync(request, null);
        }
        
        public void GetServiceCapabilitiesAsync(GetServiceCapabilitiesRequest request, object userState) {
            if ((this.onBeginGetServiceCapabilitiesDelegate == null)) {
                this.onBeginGetServiceCapabilitiesDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate(this.OnBeginGetServiceCapabilities);
            }
            if ((this.onEndGetServiceCapabilitiesDelegate == null)) {
                this.onEndGetServiceCapabilitiesDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate(this.OnEndGetServiceCapabilities);
            }
            if ((this.onGetServiceCapabilitiesCompletedDelegate == null)) {
                this.onGetServiceCapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServiceCapabilitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetServiceCapabilitiesDelegate, new object[] {
                        request}, this.onEndGetServiceCapabilitiesDelegate, this.onGetServiceCapabilitiesCompletedDelegate, userState);
        }
        
        public GetReceiversResponse GetReceivers(GetReceiversRequest request) {
            return base.Channel.GetReceivers(request);
        }
        
        public System.IAsyncResult BeginGetReceivers(GetReceiversRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReceivers(request, callback, asyncState);
        }
        
        public GetReceiversResponse EndGetReceivers(System.IAsyncResult result) {
            return base.Channel.EndGetReceivers(result);
        }
        
        private System.IAsyncResult OnBeginGetReceivers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetReceiversRequest request = ((GetReceiversRequest)(inValues[0]));
            return this.BeginGetReceivers(request, callback, asyncState);
        }
        
        private object[] OnEndGetReceivers(System.IAsyncResult result) {
            GetReceiversResponse retVal = this.EndGetReceivers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReceiversCompleted(object state) {
            if ((this.GetReceiversCompleted != null)) {
                System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReceiversCompleted(this, new GetReceiversCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReceiversAsync(GetReceiversRequest request) {
            this.GetReceiversAsync(request, null);
        }
        
        public void GetReceiversAsync(GetReceiversRequest request, object userState) {
            if ((this.onBeginGetReceiversDelegate == null)) {
                this.onBeginGetReceiversDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate(this.OnBeginGetReceivers);
            }
            if ((this.onEndGetReceiversDelegate == null)) {
                this.onEndGetReceiversDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate(this.OnEndGetReceivers);
            }
            if ((this.onGetReceiversCompletedDelegate == null)) {
                this.onGetReceiversCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReceiversCompleted);
            }
            base.InvokeAsync(this.onBeginGetReceiversDelegate, new object[] {
                        request}, this.onEndGetReceiversDelegate, this.onGetReceiversCompletedDelegate, userState);
        }
        
        public GetReceiverResponse GetReceiver(GetReceiverRequest request) {
            return base.Channel.GetReceiver(request);
        }
        
        public System.IAsyncResult BeginGetReceiver(GetReceiverRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReceiver(request, callback, asyncState);
        }
        
        public GetReceiverResponse EndGetReceiver(System.IAsyncResult result) {
            return base.Channel.EndGetReceiver(result);
        }
        
        private System.IAsyncResult OnBeginGetReceiver(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetReceiverRequest request = ((GetReceiverRequest)(inValues[0]));
            return this.BeginGetReceiver(request, callback, asyncState);
        }
        
        private object[] OnEndGetReceiver(System.IAsyncResult result) {
            GetReceiverResponse retVal = this.EndGetReceiver(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReceiverCompleted(object state) {
            if ((this.GetReceiverCompleted != null)) {
                System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReceiverCompleted(this, new GetReceiverCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReceiverAsync(GetReceiverRequest request) {
            this.GetReceiverAsync(request, null);
        }
        
        public void GetReceiverAsync(GetReceiverRequest request, object userState) {
            if ((this.onBeginGetReceiverDelegate == null)) {
                this.onBeginGetReceiverDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate(this.OnBeginGetReceiver);
            }
            if ((this.onEndGetReceiverDelegate == null)) {
                this.onEndGetReceiverDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate(this.OnEndGetReceiver);
            }
            if ((this.onGetReceiverCompletedDelegate == null)) {
                this.onGetReceiverCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReceiverCompleted);
            }
            base.InvokeAsync(this.onBeginGetReceiverDelegate, new object[] {
                        request}, this.onEndGetReceiverDelegate, this.onGetReceiverCompletedDelegate, userState);
        }
        
        public CreateReceiverResponse CreateReceiver(CreateReceiverRequest request) {
            return base.Channel.CreateReceiver(request);
        }
        
        public System.IAsyncResult BeginCreateReceiver(CreateReceiverRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateReceiver(request, callback, asyncState);
        }
        
        public CreateReceiverResponse EndCreateReceiver(System.IAsyncResult result) {
            return base.Channel.EndCreateReceiver(result);
        }
        
        private System.IAsyncResult OnBeginCreateReceiver(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CreateReceiverRequest request = ((CreateReceiverRequest)(inValues[0]));
            return this.BeginCreateReceiver(request, callback, asyncState);
        }
        
        private object[] OnEndCreateReceiver(System.IAsyncResult result) {
            CreateReceiverResponse retVal = this.EndCreateReceiver(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateReceiverCompleted(object state) {
            if ((this.CreateReceiverCompleted != null)) {
                System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateReceiverCompleted(this, new CreateReceiverCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateReceiverAsync(CreateReceiverRequest request) {
            this.CreateReceiverAsync(request, null);
        }
        
        public void CreateReceiverAsync(CreateReceiverRequest request, object userState) {
            if ((this.onBeginCreateReceiverDelegate == null)) {
                this.onBeginCreateReceiverDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate(this.OnBeginCreateReceiver);
            }
            if ((this.onEndCreateReceiverDelegate == null)) {
                this.onEndCreateReceiverDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate(this.OnEndCreateReceiver);
            }
            if ((this.onCreateReceiverCompletedDelegate == null)) {
                this.onCreateReceiverCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateReceiverCompleted);
            }
            base.InvokeAsync(this.onBeginCreateReceiverDelegate, new object[] {
                        request}, this.onEndCreateReceiverDelegate, this.onCreateReceiverCompletedDelegate, userState);
        }
        
        public DeleteReceiverResponse DeleteReceiver(DeleteReceiverRequest request) {
            return base.Channel.DeleteReceiver(request);
        }
        
        public System.IAsyncResult BeginDeleteReceiver(DeleteReceiverRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteReceiver(request, callback, asyncState);
        }
        
        public DeleteReceiverResponse EndDeleteReceiver(System.IAsyncResult result) {
            return base.Channel.EndDeleteReceiver(result);
        }
        
        private System.IAsyncResult OnBeginDeleteReceiver(object[] inValues, System.AsyncCallback callback, object asyncState) {
            DeleteReceiverRequest request = ((DeleteReceiverRequest)(inValues[0]));
            return this.BeginDeleteReceiver(request, callback, asyncState);
        }
        
        private object[] OnEndDeleteReceiver(System.IAsyncResult result) {
            DeleteReceiverResponse retVal = this.EndDeleteReceiver(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDeleteReceiverCompleted(object state) {
            if ((this.DeleteReceiverCompleted != null)) {
                System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteReceiverCompleted(this, new DeleteReceiverCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteReceiverAsync(DeleteReceiverRequest request) {
            this.DeleteReceiverAsync(request, null);
        }
        
        public void DeleteReceiverAsync(DeleteReceiverRequest request, object userState) {
            if ((this.onBeginDeleteReceiverDelegate == null)) {
                this.onBeginDeleteReceiverDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate(this.OnBeginDeleteReceiver);
            }
            if ((this.onEndDeleteReceiverDelegate == null)) {
                this.onEndDeleteReceiverDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate(this.OnEndDeleteReceiver);
            }
            if ((this.onDeleteReceiverCompletedDelegate == null)) {
                this.onDeleteReceiverCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteReceiverCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteReceiverDelegate, new object[] {
                        request}, this.onEndDeleteReceiverDelegate, this.onDeleteReceiverCompletedDelegate, userState);
        }
        
        public ConfigureReceiverResponse ConfigureReceiver(ConfigureReceiverRequest request) {
            return base.Channel.ConfigureReceiver(request);
        }
        
        public System.IAsyncResult BeginConfigureReceiver(ConfigureReceiverRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConfigureReceiver(request, callback, asyncState);
        }
        
        public ConfigureReceiverResponse EndConfigureReceiver(System.IAsyncResult result) {
            return base.Channel.EndConfigureReceiver(result);
        }
        
        private System.IAsyncResult OnBeginConfigureReceiver(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ConfigureReceiverRequest request = ((ConfigureReceiverRequest)(inValues[0]));
            return this.BeginConfigureReceiver(request, callback, asyncState);
        }
        
        private object[] OnEndConfigureReceiver(System.IAsyncResult result) {
            ConfigureReceiverResponse retVal = this.EndConfigureReceiver(result);
            return new object[] {
                    retVal};
        }
        
        private void OnConfigureReceiverCompleted(object state) {
            if ((this.ConfigureReceiverCompleted != null)) {
                System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs)(state));
                this.ConfigureReceiverCompleted(this, new ConfigureReceiverCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ConfigureReceiverAsync(ConfigureReceiverRequest request) {
            this.ConfigureReceiverAsync(request, null);
        }
        
        public void ConfigureReceiverAsync(ConfigureReceiverRequest request, object userState) {
            if ((this.onBeginConfigureReceiverDelegate == null)) {
                this.onBeginConfigureReceiverDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate(this.OnBeginConfigureReceiver);
            }
            if ((this.onEndConfigureReceiverDelegate == null)) {
                this.onEndConfigureReceiverDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate(this.OnEndConfigureReceiver);
            }
            if ((this.onConfigureReceiverCompletedDelegate == null)) {
                this.onConfigureReceiverCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnConfigureReceiverCompleted);
            }
            base.InvokeAsync(this.onBeginConfigureReceiverDelegate, new object[] {
                        request}, this.onEndConfigureReceiverDelegate, this.onConfigureReceiverCompletedDelegate, userState);
        }
        
        public SetReceiverModeResponse SetReceiverMode(SetReceiverModeRequest request) {
            return base.Channel.SetReceiverMode(request);
        }
        
        public System.IAsyncResult BeginSetReceiverMode(SetReceiverModeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetReceiverMode(request, callback, asyncState);
        }
        
        public SetReceiverModeResponse EndSetReceiverMode(System.IAsyncResult result) {
            return base.Channel.EndSetReceiverMode(result);
        }
        
        private System.IAsyncResult OnBeginSetReceiverMode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SetReceiverModeRequest request = ((SetReceiverModeRequest)(inValues[0]));
            return this.BeginSetReceiverMode(request, callback, asyncState);
        }
        
        private object[] OnEndSetReceiverMode(System.IAsyncResult result) {
            SetReceiverModeResponse retVal = this.EndSetReceiverMode(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetReceiverModeCompleted(object state) {
            if ((this.SetReceiverModeCompleted != null)) {
                System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs)(state));
                this.SetReceiverModeCompleted(this, new SetReceiverModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetReceiverModeAsync(SetReceiverModeRequest request) {
            this.SetReceiverModeAsync(request, null);
        }
        
        public void SetReceiverModeAsync(SetReceiverModeRequest request, object userState) {
            if ((this.onBeginSetReceiverModeDelegate == null)) {
                this.onBeginSetReceiverModeDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate(this.OnBeginSetReceiverMode);
            }
            if ((this.onEndSetReceiverModeDelegate == null)) {
                this.onEndSetReceiverModeDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate(this.OnEndSetReceiverMode);
            }
            if ((this.onSetReceiverModeCompletedDelegate == null)) {
                this.onSetReceiverModeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetReceiverModeCompleted);
            }
            base.InvokeAsync(this.onBeginSetReceiverModeDelegate, new object[] {
                        request}, this.onEndSetReceiverModeDelegate, this.onSetReceiverModeCompletedDelegate, userState);
        }
        
        public GetReceiverStateResponse GetReceiverState(GetReceiverStateRequest request) {
            return base.Channel.GetReceiverState(request);
        }
        
        public System.IAsyncResult BeginGetReceiverState(GetReceiverStateRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReceiverState(request, callback, asyncState);
        }
        
        public GetReceiverStateResponse EndGetReceiverState(System.IAsyncResult result) {
            return base.Channel.EndGetReceiverState(result);
        }
        
        private System.IAsyncResult OnBeginGetReceiverState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetReceiverStateRequest request = ((GetReceiverStateRequest)(inValues[0]));
            return this.BeginGetReceiverState(request, callback, asyncState);
        }
        
        private object[] OnEndGetReceiverState(System.IAsyncResult result) {
            GetReceiverStateResponse retVal = this.EndGetReceiverState(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReceiverStateCompleted(object state) {
            if ((this.GetReceiverStateCompleted != null)) {
                System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<ReceiverPort>.InvokeAsyncCompletedEventArgs)(state));
                this.GetReceiverStateCompleted(this, new GetReceiverStateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReceiverStateAsync(GetReceiverStateRequest request) {
            this.GetReceiverStateAsync(request, null);
        }
        
        public void GetReceiverStateAsync(GetReceiverStateRequest request, object userState) {
            if ((this.onBeginGetReceiverStateDelegate == null)) {
                this.onBeginGetReceiverStateDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.BeginOperationDelegate(this.OnBeginGetReceiverState);
            }
            if ((this.onEndGetReceiverStateDelegate == null)) {
                this.onEndGetReceiverStateDelegate = new System.ServiceModel.ClientBase<ReceiverPort>.EndOperationDelegate(this.OnEndGetReceiverState);
            }
            if ((this.onGetReceiverStateCompletedDelegate == null)) {
                this.onGetReceiverStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReceiverStateCompleted);
            }
            base.InvokeAsync(this.onBeginGetReceiverStateDelegate, new object[] {
                        request}, this.onEndGetReceiverStateDelegate, this.onGetReceiverStateCompletedDelegate, userState);
        }
    }
}
