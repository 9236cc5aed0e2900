namespace onvif10_device {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {

        public void SetRelayOutputStateAsync(SetRelayOutputStateRequest request,  object userState)
        {
            if ((this.onBeginSetRelayOutputStateDelegate == null))
            {
                this.onBeginSetRelayOutputStateDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetRelayOutputState);
            }
            if ((this.onEndSetRelayOutputStateDelegate == null))
            {
                this.onEndSetRelayOutputStateDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetRelayOutputState);
            }
            if ((this.onSetRelayOutputStateCompletedDelegate == null))
            {
                this.onSetRelayOutputStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRelayOutputStateCompleted);
            }
            base.InvokeAsync(this.onBeginSetRelayOutputStateDelegate, new object[] {
                        request}, this.onEndSetRelayOutputStateDelegate, this.onSetRelayOutputStateCompletedDelegate, userState);
        }

        public SendAuxiliaryCommandResponse SendAuxiliaryCommand(SendAuxiliaryCommandRequest request)
        {
            return base.Channel.SendAuxiliaryCommand(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendAuxiliaryCommand(SendAuxiliaryCommandRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSendAuxiliaryCommand(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SendAuxiliaryCommandResponse EndSendAuxiliaryCommand(System.IAsyncResult result)
        {
            return base.Channel.EndSendAuxiliaryCommand(result);
        }

        private System.IAsyncResult OnBeginSendAuxiliaryCommand(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SendAuxiliaryCommandRequest request = ((SendAuxiliaryCommandRequest)(inValues[0]));
            return this.BeginSendAuxiliaryCommand(request, callback, asyncState);
        }

        private object[] OnEndSendAuxiliaryCommand(System.IAsyncResult result)
        {
            SendAuxiliaryCommandResponse retVal = this.EndSendAuxiliaryCommand(result);
            return new object[] {
                    retVal};
        }

        private void OnSendAuxiliaryCommandCompleted(object state)
        {
            if ((this.SendAuxiliaryCommandCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SendAuxiliaryCommandCompleted(this, new SendAuxiliaryCommandCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SendAuxiliaryCommandAsync(SendAuxiliaryCommandRequest request)
        {
            this.SendAuxiliaryCommandAsync(request, null);
        }

        public void SendAuxiliaryCommandAsync(SendAuxiliaryCommandRequest request, object userState)
        {
            if ((this.onBeginSendAuxiliaryCommandDelegate == null))
            {
                this.onBeginSendAuxiliaryCommandDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSendAuxiliaryCommand);
            }
            if ((this.onEndSendAuxiliaryCommandDelegate == null))
            {
                this.onEndSendAuxiliaryCommandDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSendAuxiliaryCommand);
            }
            if ((this.onSendAuxiliaryCommandCompletedDelegate == null))
            {
                this.onSendAuxiliaryCommandCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendAuxiliaryCommandCompleted);
            }
            base.InvokeAsync(this.onBeginSendAuxiliaryCommandDelegate, new object[] {
                        request}, this.onEndSendAuxiliaryCommandDelegate, this.onSendAuxiliaryCommandCompletedDelegate, userState);
        }

        public GetCACertificatesResponse GetCACertificates(GetCACertificatesRequest request)
        {
            return base.Channel.GetCACertificates(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCACertificates(GetCACertificatesRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCACertificates(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetCACertificatesResponse EndGetCACertificates(System.IAsyncResult result)
        {
            return base.Channel.EndGetCACertificates(result);
        }

        private System.IAsyncResult OnBeginGetCACertificates(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            GetCACertificatesRequest request = ((GetCACertificatesRequest)(inValues[0]));
            return this.BeginGetCACertificates(request, callback, asyncState);
        }

        private object[] OnEndGetCACertificates(System.IAsyncResult result)
        {
            GetCACertificatesResponse retVal = this.EndGetCACertificates(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCACertificatesCompleted(object state)
        {
            if ((this.GetCACertificatesCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCACertificatesCompleted(this, new GetCACertificatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCACertificatesAsync(GetCACertificatesRequest request)
        {
            this.GetCACertificatesAsync(request, null);
        }

        public void GetCACertificatesAsync(GetCACertificatesRequest request, object userState)
        {
            if ((this.onBeginGetCACertificatesDelegate == null))
            {
                this.onBeginGetCACertificatesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetCACertificates);
            }
            if ((this.onEndGetCACertificatesDelegate == null))
            {
                this.onEndGetCACertificatesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetCACertificates);
            }
            if ((this.onGetCACertificatesCompletedDelegate == null))
            {
                this.onGetCACertificatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCACertificatesCompleted);
            }
            base.InvokeAsync(this.onBeginGetCACertificatesDelegate, new object[] {
                        request}, this.onEndGetCACertificatesDelegate, this.onGetCACertificatesCompletedDelegate, userState);
        }

        public LoadCertificateWithPrivateKeyResponse LoadCertificateWithPrivateKey(LoadCertificateWithPrivateKeyRequest request)
        {
            return base.Channel.LoadCertificateWithPrivateKey(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoadCertificateWithPrivateKey(LoadCertificateWithPrivateKeyRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginLoadCertificateWithPrivateKey(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LoadCertificateWithPrivateKeyResponse EndLoadCertificateWithPrivateKey(System.IAsyncResult result)
        {
            return base.Channel.EndLoadCertificateWithPrivateKey(result);
        }

        private System.IAsyncResult OnBeginLoadCertificateWithPrivateKey(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            LoadCertificateWithPrivateKeyRequest request = ((LoadCertificateWithPrivateKeyRequest)(inValues[0]));
            return this.BeginLoadCertificateWithPrivateKey(request, callback, asyncState);
        }

        private object[] OnEndLoadCertificateWithPrivateKey(System.IAsyncResult result)
        {
            LoadCertificateWithPrivateKeyResponse retVal = this.EndLoadCertificateWithPrivateKey(result);
            return new object[] {
                    retVal};
        }

        private void OnLoadCertificateWithPrivateKeyCompleted(object state)
        {
            if ((this.LoadCertificateWithPrivateKeyCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadCertificateWithPrivateKeyCompleted(this, new LoadCertificateWithPrivateKeyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void LoadCertificateWithPrivateKeyAsync(LoadCertificateWithPrivateKeyRequest request)
        {
            this.LoadCertificateWithPrivateKeyAsync(request, null);
        }

        public void LoadCertificateWithPrivateKeyAsync(LoadCertificateWithPrivateKeyRequest request, object userState)
        {
            if ((this.onBeginLoadCertificateWithPrivateKeyDelegate == null))
            {
                this.onBeginLoadCertificateWithPrivateKeyDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginLoadCertificateWithPrivateKey);
            }
            if ((this.onEndLoadCertificateWithPrivateKeyDelegate == null))
            {
                this.onEndLoadCertificateWithPrivateKeyDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndLoadCertificateWithPrivateKey);
            }
            if ((this.onLoadCertificateWithPrivateKeyCompletedDelegate == null))
            {
                this.onLoadCertificateWithPrivateKeyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadCertificateWithPrivateKeyCompleted);
            }
            base.InvokeAsync(this.onBeginLoadCertificateWithPrivateKeyDelegate, new object[] {
                        request}, this.onEndLoadCertificateWithPrivateKeyDelegate, this.onLoadCertificateWithPrivateKeyCompletedDelegate, userState);
        }

        public GetCertificateInformationResponse GetCertificateInformation(GetCertificateInformationRequest request)
        {
            return base.Channel.GetCertificateInformation(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCertificateInformation(GetCertificateInformationRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCertificateInformation(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetCertificateInformationResponse EndGetCertificateInformation(System.IAsyncResult result)
        {
            return base.Channel.EndGetCertificateInformation(result);
        }

        private System.IAsyncResult OnBeginGetCertificateInformation(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            GetCertificateInformationRequest request = ((GetCertificateInformationRequest)(inValues[0]));
            return this.BeginGetCertificateInformation(request, callback, asyncState);
        }

        private object[] OnEndGetCertificateInformation(System.IAsyncResult result)
        {
            GetCertificateInformationResponse retVal = this.EndGetCertificateInformation(result);
            return new object[] {
                    retVal};
        }

        private void OnGetCertificateInformationCompleted(object state)
        {
            if ((this.GetCertificateInformationCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetCertificateInformationCompleted(this, new GetCertificateInformationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetCertificateInformationAsync(GetCertificateInformationRequest request)
        {
            this.GetCertificateInformationAsync(request, null);
        }

        public void GetCertificateInformationAsync(GetCertificateInformationRequest request, object userState)
        {
            if ((this.onBeginGetCertificateInformationDelegate == null))
            {
                this.onBeginGetCertificateInformationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetCertificateInformation);
            }
            if ((this.onEndGetCertificateInformationDelegate == null))
            {
                this.onEndGetCertificateInformationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetCertificateInformation);
            }
            if ((this.onGetCertificateInformationCompletedDelegate == null))
            {
                this.onGetCertificateInformationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCertificateInformationCompleted);
            }
            base.InvokeAsync(this.onBeginGetCertificateInformationDelegate, new object[] {
                        request}, this.onEndGetCertificateInformationDelegate, this.onGetCertificateInformationCompletedDelegate, userState);
        }

        public LoadCACertificatesResponse LoadCACertificates(LoadCACertificatesRequest request)
        {
            return base.Channel.LoadCACertificates(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLoadCACertificates(LoadCACertificatesRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginLoadCACertificates(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LoadCACertificatesResponse EndLoadCACertificates(System.IAsyncResult result)
        {
            return base.Channel.EndLoadCACertificates(result);
        }

        private System.IAsyncResult OnBeginLoadCACertificates(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            LoadCACertificatesRequest request = ((LoadCACertificatesRequest)(inValues[0]));
            return this.BeginLoadCACertificates(request, callback, asyncState);
        }

        private object[] OnEndLoadCACertificates(System.IAsyncResult result)
        {
            LoadCACertificatesResponse retVal = this.EndLoadCACertificates(result);
            return new object[] {
                    retVal};
        }

        private void OnLoadCACertificatesCompleted(object state)
        {
            if ((this.LoadCACertificatesCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.LoadCACertificatesCompleted(this, new LoadCACertificatesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void LoadCACertificatesAsync(LoadCACertificatesRequest request)
        {
            this.LoadCACertificatesAsync(request, null);
        }

        public void LoadCACertificatesAsync(LoadCACertificatesRequest request, object userState)
        {
            if ((this.onBeginLoadCACertificatesDelegate == null))
            {
                this.onBeginLoadCACertificatesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginLoadCACertificates);
            }
            if ((this.onEndLoadCACertificatesDelegate == null))
            {
                this.onEndLoadCACertificatesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndLoadCACertificates);
            }
            if ((this.onLoadCACertificatesCompletedDelegate == null))
            {
                this.onLoadCACertificatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoadCACertificatesCompleted);
            }
            base.InvokeAsync(this.onBeginLoadCACertificatesDelegate, new object[] {
                        request}, this.onEndLoadCACertificatesDelegate, this.onLoadCACertificatesCompletedDelegate, userState);
        }

        public CreateDot1XConfigurationResponse CreateDot1XConfiguration(CreateDot1XConfigurationRequest request)
        {
            return base.Channel.CreateDot1XConfiguration(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateDot1XConfiguration(CreateDot1XConfigurationRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginCreateDot1XConfiguration(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CreateDot1XConfigurationResponse EndCreateDot1XConfiguration(System.IAsyncResult result)
        {
            return base.Channel.EndCreateDot1XConfiguration(result);
        }

        private System.IAsyncResult OnBeginCreateDot1XConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            CreateDot1XConfigurationRequest request = ((CreateDot1XConfigurationRequest)(inValues[0]));
            return this.BeginCreateDot1XConfiguration(request, callback, asyncState);
        }

        private object[] OnEndCreateDot1XConfiguration(System.IAsyncResult result)
        {
            CreateDot1XConfigurationResponse retVal = this.EndCreateDot1XConfiguration(result);
            return new object[] {
                    retVal};
        }

        private void OnCreateDot1XConfigurationCompleted(object state)
        {
            if ((this.CreateDot1XConfigurationCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.CreateDot1XConfigurationCompleted(this, new CreateDot1XConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void CreateDot1XConfigurationAsync(CreateDot1XConfigurationRequest request)
        {
            this.CreateDot1XConfigurationAsync(request, null);
        }

        public void CreateDot1XConfigurationAsync(CreateDot1XConfigurationRequest request, object userState)
        {
            if ((this.onBeginCreateDot1XConfigurationDelegate == null))
            {
                this.onBeginCreateDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginCreateDot1XConfiguration);
            }
            if ((this.onEndCreateDot1XConfigurationDelegate == null))
            {
                this.onEndCreateDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndCreateDot1XConfiguration);
            }
            if ((this.onCreateDot1XConfigurationCompletedDelegate == null))
            {
                this.onCreateDot1XConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateDot1XConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginCreateDot1XConfigurationDelegate, new object[] {
                        request}, this.onEndCreateDot1XConfigurationDelegate, this.onCreateDot1XConfigurationCompletedDelegate, userState);
        }

        public SetDot1XConfigurationResponse SetDot1XConfiguration(SetDot1XConfigurationRequest request)
        {
            return base.Channel.SetDot1XConfiguration(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetDot1XConfiguration(SetDot1XConfigurationRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetDot1XConfiguration(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SetDot1XConfigurationResponse EndSetDot1XConfiguration(System.IAsyncResult result)
        {
            return base.Channel.EndSetDot1XConfiguration(result);
        }

        private System.IAsyncResult OnBeginSetDot1XConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            SetDot1XConfigurationRequest request = ((SetDot1XConfigurationRequest)(inValues[0]));
            return this.BeginSetDot1XConfiguration(request, callback, asyncState);
        }

        private object[] OnEndSetDot1XConfiguration(System.IAsyncResult result)
        {
            SetDot1XConfigurationResponse retVal = this.EndSetDot1XConfiguration(result);
            return new object[] {
                    retVal};
        }

        private void OnSetDot1XConfigurationCompleted(object state)
        {
            if ((this.SetDot1XConfigurationCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.SetDot1XConfigurationCompleted(this, new SetDot1XConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SetDot1XConfigurationAsync(SetDot1XConfigurationRequest request)
        {
            this.SetDot1XConfigurationAsync(request, null);
        }

        public void SetDot1XConfigurationAsync(SetDot1XConfigurationRequest request, object userState)
        {
            if ((this.onBeginSetDot1XConfigurationDelegate == null))
            {
                this.onBeginSetDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginSetDot1XConfiguration);
            }
            if ((this.onEndSetDot1XConfigurationDelegate == null))
            {
                this.onEndSetDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndSetDot1XConfiguration);
            }
            if ((this.onSetDot1XConfigurationCompletedDelegate == null))
            {
                this.onSetDot1XConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetDot1XConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginSetDot1XConfigurationDelegate, new object[] {
                        request}, this.onEndSetDot1XConfigurationDelegate, this.onSetDot1XConfigurationCompletedDelegate, userState);
        }

        public GetDot1XConfigurationResponse GetDot1XConfiguration(GetDot1XConfigurationRequest request)
        {
            return base.Channel.GetDot1XConfiguration(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDot1XConfiguration(GetDot1XConfigurationRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetDot1XConfiguration(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetDot1XConfigurationResponse EndGetDot1XConfiguration(System.IAsyncResult result)
        {
            return base.Channel.EndGetDot1XConfiguration(result);
        }

        private System.IAsyncResult OnBeginGetDot1XConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            GetDot1XConfigurationRequest request = ((GetDot1XConfigurationRequest)(inValues[0]));
            return this.BeginGetDot1XConfiguration(request, callback, asyncState);
        }

        private object[] OnEndGetDot1XConfiguration(System.IAsyncResult result)
        {
            GetDot1XConfigurationResponse retVal = this.EndGetDot1XConfiguration(result);
            return new object[] {
                    retVal};
        }

        private void OnGetDot1XConfigurationCompleted(object state)
        {
            if ((this.GetDot1XConfigurationCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDot1XConfigurationCompleted(this, new GetDot1XConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetDot1XConfigurationAsync(GetDot1XConfigurationRequest request)
        {
            this.GetDot1XConfigurationAsync(request, null);
        }

        public void GetDot1XConfigurationAsync(GetDot1XConfigurationRequest request, object userState)
        {
            if ((this.onBeginGetDot1XConfigurationDelegate == null))
            {
                this.onBeginGetDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDot1XConfiguration);
            }
            if ((this.onEndGetDot1XConfigurationDelegate == null))
            {
                this.onEndGetDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDot1XConfiguration);
            }
            if ((this.onGetDot1XConfigurationCompletedDelegate == null))
            {
                this.onGetDot1XConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDot1XConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginGetDot1XConfigurationDelegate, new object[] {
                        request}, this.onEndGetDot1XConfigurationDelegate, this.onGetDot1XConfigurationCompletedDelegate, userState);
        }

        public GetDot1XConfigurationsResponse GetDot1XConfigurations(GetDot1XConfigurationsRequest request)
        {
            return base.Channel.GetDot1XConfigurations(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDot1XConfigurations(GetDot1XConfigurationsRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetDot1XConfigurations(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetDot1XConfigurationsResponse EndGetDot1XConfigurations(System.IAsyncResult result)
        {
            return base.Channel.EndGetDot1XConfigurations(result);
        }

        private System.IAsyncResult OnBeginGetDot1XConfigurations(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            GetDot1XConfigurationsRequest request = ((GetDot1XConfigurationsRequest)(inValues[0]));
            return this.BeginGetDot1XConfigurations(request, callback, asyncState);
        }

        private object[] OnEndGetDot1XConfigurations(System.IAsyncResult result)
        {
            GetDot1XConfigurationsResponse retVal = this.EndGetDot1XConfigurations(result);
            return new object[] {
                    retVal};
        }

        private void OnGetDot1XConfigurationsCompleted(object state)
        {
            if ((this.GetDot1XConfigurationsCompleted != null))
            {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDot1XConfigurationsCompleted(this, new GetDot1XConfigurationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetDot1XConfigurationsAsync(GetDot1XConfigurationsRequest request)
        {
            this.GetDot1XConfigurationsAsync(request, null);
        }

        public void GetDot1XConfigurationsAsync(GetDot1XConfigurationsRequest request, object userState)
        {
            if ((this.onBeginGetDot1XConfigurationsDelegate == null))
            {
                this.onBeginGetDot1XConfigurationsDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDot1XConfigurations);
            }
            if ((this.onEndGetDot1XConfigurationsDelegate == null))
            {
                this.onEndGetDot1XConfigurationsDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDot1XConfigurations);
            }
            if ((this.onGetDot1XConfigurationsCompletedDelegate == null))
            {
                this.onGetDot1XConfigurationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDot1XConfigurationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetDot1XConfigurationsDelegate, new object[] {
                        request}, this.onEndGetDot1XConfigurationsDelegate, this.onGetDot1XConfigurationsCompletedDelegate, userState);
        }

        public DeleteDot1XConfigurationResponse DeleteDot1XConfiguration(DeleteDot1XConfigurationRequest request)
        {
            return base.Channel.DeleteDot1XConfiguration(request);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteDot1XConfiguration(DeleteDot1XConfigurationRequest request, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginDeleteDot1XConfiguration(request, callback, asyncState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DeleteDot1XConfigurationResponse EndDeleteDot1XConfiguration(System.IAsyncResult result)
        {
            return base.Channel.EndDeleteDot1XConfiguration(result);
        }

        private System.IAsyncResult OnBeginDeleteDot1XConfiguration(object[] inValues, System.AsyncCallback callback, object asyncState)
        {
            DeleteDot1XConfigurationRequest request = ((DeleteDot1XConfigurationRequest)(inValues[0]));
            return this.BeginDeleteDot1XConfiguration(request, callback, asyncState);
        }
    }
}
