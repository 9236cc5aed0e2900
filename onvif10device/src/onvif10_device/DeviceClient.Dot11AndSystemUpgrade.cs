namespace onvif10_device {
    using System.Diagnostics;
    using System.ComponentModel;
    using System;
    using System.Xml.Serialization;
    using System.ServiceModel;

    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {

        private object[] OnEndDeleteDot1XConfiguration(System.IAsyncResult result) {
            DeleteDot1XConfigurationResponse retVal = this.EndDeleteDot1XConfiguration(result);
            return new object[] {
                    retVal};
        }

        private void OnDeleteDot1XConfigurationCompleted(object state) {
            if ((this.DeleteDot1XConfigurationCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.DeleteDot1XConfigurationCompleted(this, new DeleteDot1XConfigurationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void DeleteDot1XConfigurationAsync(DeleteDot1XConfigurationRequest request) {
            this.DeleteDot1XConfigurationAsync(request, null);
        }

        public void DeleteDot1XConfigurationAsync(DeleteDot1XConfigurationRequest request, object userState) {
            if ((this.onBeginDeleteDot1XConfigurationDelegate == null)) {
                this.onBeginDeleteDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginDeleteDot1XConfiguration);
            }
            if ((this.onEndDeleteDot1XConfigurationDelegate == null)) {
                this.onEndDeleteDot1XConfigurationDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndDeleteDot1XConfiguration);
            }
            if ((this.onDeleteDot1XConfigurationCompletedDelegate == null)) {
                this.onDeleteDot1XConfigurationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteDot1XConfigurationCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteDot1XConfigurationDelegate, new object[] {
                        request}, this.onEndDeleteDot1XConfigurationDelegate, this.onDeleteDot1XConfigurationCompletedDelegate, userState);
        }

        public GetDot11CapabilitiesResponse GetDot11Capabilities(GetDot11CapabilitiesRequest request) {
            return base.Channel.GetDot11Capabilities(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDot11Capabilities(GetDot11CapabilitiesRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDot11Capabilities(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetDot11CapabilitiesResponse EndGetDot11Capabilities(System.IAsyncResult result) {
            return base.Channel.EndGetDot11Capabilities(result);
        }
        
        private System.IAsyncResult OnBeginGetDot11Capabilities(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetDot11CapabilitiesRequest request = ((GetDot11CapabilitiesRequest)(inValues[0]));
            return this.BeginGetDot11Capabilities(request, callback, asyncState);
        }
        
        private object[] OnEndGetDot11Capabilities(System.IAsyncResult result) {
            GetDot11CapabilitiesResponse retVal = this.EndGetDot11Capabilities(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDot11CapabilitiesCompleted(object state) {
            if ((this.GetDot11CapabilitiesCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDot11CapabilitiesCompleted(this, new GetDot11CapabilitiesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetDot11CapabilitiesAsync(GetDot11CapabilitiesRequest request) {
            this.GetDot11CapabilitiesAsync(request, null);
        }
        
        public void GetDot11CapabilitiesAsync(GetDot11CapabilitiesRequest request, object userState) {
            if ((this.onBeginGetDot11CapabilitiesDelegate == null)) {
                this.onBeginGetDot11CapabilitiesDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDot11Capabilities);
            }
            if ((this.onEndGetDot11CapabilitiesDelegate == null)) {
                this.onEndGetDot11CapabilitiesDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDot11Capabilities);
            }
            if ((this.onGetDot11CapabilitiesCompletedDelegate == null)) {
                this.onGetDot11CapabilitiesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDot11CapabilitiesCompleted);
            }
            base.InvokeAsync(this.onBeginGetDot11CapabilitiesDelegate, new object[] {
                        request}, this.onEndGetDot11CapabilitiesDelegate, this.onGetDot11CapabilitiesCompletedDelegate, userState);
        }
        
        public GetDot11StatusResponse GetDot11Status(GetDot11StatusRequest request) {
            return base.Channel.GetDot11Status(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetDot11Status(GetDot11StatusRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDot11Status(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetDot11StatusResponse EndGetDot11Status(System.IAsyncResult result) {
            return base.Channel.EndGetDot11Status(result);
        }
        
        private System.IAsyncResult OnBeginGetDot11Status(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetDot11StatusRequest request = ((GetDot11StatusRequest)(inValues[0]));
            return this.BeginGetDot11Status(request, callback, asyncState);
        }
        
        private object[] OnEndGetDot11Status(System.IAsyncResult result) {
            GetDot11StatusResponse retVal = this.EndGetDot11Status(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetDot11StatusCompleted(object state) {
            if ((this.GetDot11StatusCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetDot11StatusCompleted(this, new GetDot11StatusCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetDot11StatusAsync(GetDot11StatusRequest request) {
            this.GetDot11StatusAsync(request, null);
        }
        
        public void GetDot11StatusAsync(GetDot11StatusRequest request, object userState) {
            if ((this.onBeginGetDot11StatusDelegate == null)) {
                this.onBeginGetDot11StatusDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetDot11Status);
            }
            if ((this.onEndGetDot11StatusDelegate == null)) {
                this.onEndGetDot11StatusDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetDot11Status);
            }
            if ((this.onGetDot11StatusCompletedDelegate == null)) {
                this.onGetDot11StatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetDot11StatusCompleted);
            }
            base.InvokeAsync(this.onBeginGetDot11StatusDelegate, new object[] {
                        request}, this.onEndGetDot11StatusDelegate, this.onGetDot11StatusCompletedDelegate, userState);
        }
        
        public ScanAvailableDot11NetworksResponse ScanAvailableDot11Networks(ScanAvailableDot11NetworksRequest request) {
            return base.Channel.ScanAvailableDot11Networks(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginScanAvailableDot11Networks(ScanAvailableDot11NetworksRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginScanAvailableDot11Networks(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ScanAvailableDot11NetworksResponse EndScanAvailableDot11Networks(System.IAsyncResult result) {
            return base.Channel.EndScanAvailableDot11Networks(result);
        }
        
        private System.IAsyncResult OnBeginScanAvailableDot11Networks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ScanAvailableDot11NetworksRequest request = ((ScanAvailableDot11NetworksRequest)(inValues[0]));
            return this.BeginScanAvailableDot11Networks(request, callback, asyncState);
        }
        
        private object[] OnEndScanAvailableDot11Networks(System.IAsyncResult result) {
            ScanAvailableDot11NetworksResponse retVal = this.EndScanAvailableDot11Networks(result);
            return new object[] {
                    retVal};
        }
        
        private void OnScanAvailableDot11NetworksCompleted(object state) {
            if ((this.ScanAvailableDot11NetworksCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.ScanAvailableDot11NetworksCompleted(this, new ScanAvailableDot11NetworksCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void ScanAvailableDot11NetworksAsync(ScanAvailableDot11NetworksRequest request) {
            this.ScanAvailableDot11NetworksAsync(request, null);
        }
        
        public void ScanAvailableDot11NetworksAsync(ScanAvailableDot11NetworksRequest request, object userState) {
            if ((this.onBeginScanAvailableDot11NetworksDelegate == null)) {
                this.onBeginScanAvailableDot11NetworksDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginScanAvailableDot11Networks);
            }
            if ((this.onEndScanAvailableDot11NetworksDelegate == null)) {
                this.onEndScanAvailableDot11NetworksDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndScanAvailableDot11Networks);
            }
            if ((this.onScanAvailableDot11NetworksCompletedDelegate == null)) {
                this.onScanAvailableDot11NetworksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnScanAvailableDot11NetworksCompleted);
            }
            base.InvokeAsync(this.onBeginScanAvailableDot11NetworksDelegate, new object[] {
                        request}, this.onEndScanAvailableDot11NetworksDelegate, this.onScanAvailableDot11NetworksCompletedDelegate, userState);
        }
        
        public GetSystemUrisResponse GetSystemUris(GetSystemUrisRequest request) {
            return base.Channel.GetSystemUris(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSystemUris(GetSystemUrisRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSystemUris(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GetSystemUrisResponse EndGetSystemUris(System.IAsyncResult result) {
            return base.Channel.EndGetSystemUris(result);
        }
        
        private System.IAsyncResult OnBeginGetSystemUris(object[] inValues, System.AsyncCallback callback, object asyncState) {
            GetSystemUrisRequest request = ((GetSystemUrisRequest)(inValues[0]));
            return this.BeginGetSystemUris(request, callback, asyncState);
        }
        
        private object[] OnEndGetSystemUris(System.IAsyncResult result) {
            GetSystemUrisResponse retVal = this.EndGetSystemUris(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSystemUrisCompleted(object state) {
            if ((this.GetSystemUrisCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.GetSystemUrisCompleted(this, new GetSystemUrisCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetSystemUrisAsync(GetSystemUrisRequest request) {
            this.GetSystemUrisAsync(request, null);
        }
        
        public void GetSystemUrisAsync(GetSystemUrisRequest request, object userState) {
            if ((this.onBeginGetSystemUrisDelegate == null)) {
                this.onBeginGetSystemUrisDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginGetSystemUris);
            }
            if ((this.onEndGetSystemUrisDelegate == null)) {
                this.onEndGetSystemUrisDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndGetSystemUris);
            }
            if ((this.onGetSystemUrisCompletedDelegate == null)) {
                this.onGetSystemUrisCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSystemUrisCompleted);
            }
            base.InvokeAsync(this.onBeginGetSystemUrisDelegate, new object[] {
                        request}, this.onEndGetSystemUrisDelegate, this.onGetSystemUrisCompletedDelegate, userState);
        }
        
        public StartFirmwareUpgradeResponse StartFirmwareUpgrade(StartFirmwareUpgradeRequest request) {
            return base.Channel.StartFirmwareUpgrade(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartFirmwareUpgrade(StartFirmwareUpgradeRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartFirmwareUpgrade(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public StartFirmwareUpgradeResponse EndStartFirmwareUpgrade(System.IAsyncResult result) {
            return base.Channel.EndStartFirmwareUpgrade(result);
        }
        
        private System.IAsyncResult OnBeginStartFirmwareUpgrade(object[] inValues, System.AsyncCallback callback, object asyncState) {
            StartFirmwareUpgradeRequest request = ((StartFirmwareUpgradeRequest)(inValues[0]));
            return this.BeginStartFirmwareUpgrade(request, callback, asyncState);
        }
        
        private object[] OnEndStartFirmwareUpgrade(System.IAsyncResult result) {
            StartFirmwareUpgradeResponse retVal = this.EndStartFirmwareUpgrade(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStartFirmwareUpgradeCompleted(object state) {
            if ((this.StartFirmwareUpgradeCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.StartFirmwareUpgradeCompleted(this, new StartFirmwareUpgradeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void StartFirmwareUpgradeAsync(StartFirmwareUpgradeRequest request) {
            this.StartFirmwareUpgradeAsync(request, null);
        }
        
        public void StartFirmwareUpgradeAsync(StartFirmwareUpgradeRequest request, object userState) {
            if ((this.onBeginStartFirmwareUpgradeDelegate == null)) {
                this.onBeginStartFirmwareUpgradeDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginStartFirmwareUpgrade);
            }
            if ((this.onEndStartFirmwareUpgradeDelegate == null)) {
                this.onEndStartFirmwareUpgradeDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndStartFirmwareUpgrade);
            }
            if ((this.onStartFirmwareUpgradeCompletedDelegate == null)) {
                this.onStartFirmwareUpgradeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartFirmwareUpgradeCompleted);
            }
            base.InvokeAsync(this.onBeginStartFirmwareUpgradeDelegate, new object[] {
                        request}, this.onEndStartFirmwareUpgradeDelegate, this.onStartFirmwareUpgradeCompletedDelegate, userState);
        }
        
        public StartSystemRestoreResponse StartSystemRestore(StartSystemRestoreRequest request) {
            return base.Channel.StartSystemRestore(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginStartSystemRestore(StartSystemRestoreRequest request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginStartSystemRestore(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public StartSystemRestoreResponse EndStartSystemRestore(System.IAsyncResult result) {
            return base.Channel.EndStartSystemRestore(result);
        }
        
        private System.IAsyncResult OnBeginStartSystemRestore(object[] inValues, System.AsyncCallback callback, object asyncState) {
            StartSystemRestoreRequest request = ((StartSystemRestoreRequest)(inValues[0]));
            return this.BeginStartSystemRestore(request, callback, asyncState);
        }
        
        private object[] OnEndStartSystemRestore(System.IAsyncResult result) {
            StartSystemRestoreResponse retVal = this.EndStartSystemRestore(result);
            return new object[] {
                    retVal};
        }
        
        private void OnStartSystemRestoreCompleted(object state) {
            if ((this.StartSystemRestoreCompleted != null)) {
                System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<Device>.InvokeAsyncCompletedEventArgs)(state));
                this.StartSystemRestoreCompleted(this, new StartSystemRestoreCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void StartSystemRestoreAsync(StartSystemRestoreRequest request) {
            this.StartSystemRestoreAsync(request, null);
        }
        
        public void StartSystemRestoreAsync(StartSystemRestoreRequest request, object userState) {
            if ((this.onBeginStartSystemRestoreDelegate == null)) {
                this.onBeginStartSystemRestoreDelegate = new System.ServiceModel.ClientBase<Device>.BeginOperationDelegate(this.OnBeginStartSystemRestore);
            }
            if ((this.onEndStartSystemRestoreDelegate == null)) {
                this.onEndStartSystemRestoreDelegate = new System.ServiceModel.ClientBase<Device>.EndOperationDelegate(this.OnEndStartSystemRestore);
            }
            if ((this.onStartSystemRestoreCompletedDelegate == null)) {
                this.onStartSystemRestoreCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnStartSystemRestoreCompleted);
            }
            base.InvokeAsync(this.onBeginStartSystemRestoreDelegate, new object[] {
                        request}, this.onEndStartSystemRestoreDelegate, this.onStartSystemRestoreCompletedDelegate, userState);
        }
    }
}
