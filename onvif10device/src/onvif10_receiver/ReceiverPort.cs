namespace onvif10_receiver {
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.onvif.org/ver10/receiver/wsdl", ConfigurationName="onvif10_receiver.ReceiverPort")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ReceiverPort {
        
        // CODEGEN: Generating message contract since the operation Receiver.GetServiceCapabilities is not RPC nor Document wrapped.
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.DeviceEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.ConfigurationEntity))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/GetServiceCapabilities", ReplyAction="*", Name="Receiver.GetServiceCapabilities")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request);

        // CODEGEN: Generating message contract since the operation Receiver.GetServiceCapabilities is not RPC nor Document wrapped.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.onvif.org/ver10/receiver/wsdl/GetServiceCapabilities", ReplyAction="*", Name="Receiver.GetServiceCapabilities")]
        System.IAsyncResult BeginGetServiceCapabilities(GetServiceCapabilitiesRequest request, System.AsyncCallback callback, object asyncState);
        
        GetServiceCapabilitiesResponse EndGetServiceCapabilities(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation GetReceivers is not RPC nor Document wrapped.
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.DeviceEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.ConfigurationEntity))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/GetReceivers", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReceiversResponse GetReceivers(GetReceiversRequest request);

        // CODEGEN: Generating message contract since the operation GetReceivers is not RPC nor Document wrapped.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.onvif.org/ver10/receiver/wsdl/GetReceivers", ReplyAction="*")]
        System.IAsyncResult BeginGetReceivers(GetReceiversRequest request, System.AsyncCallback callback, object asyncState);
        
        GetReceiversResponse EndGetReceivers(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation GetReceiver is not RPC nor Document wrapped.
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.DeviceEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.ConfigurationEntity))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/GetReceiver", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReceiverResponse GetReceiver(GetReceiverRequest request);

        // CODEGEN: Generating message contract since the operation GetReceiver is not RPC nor Document wrapped.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.onvif.org/ver10/receiver/wsdl/GetReceiver", ReplyAction="*")]
        System.IAsyncResult BeginGetReceiver(GetReceiverRequest request, System.AsyncCallback callback, object asyncState);
        
        GetReceiverResponse EndGetReceiver(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation CreateReceiver is not RPC nor Document wrapped.
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.DeviceEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.ConfigurationEntity))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/CreateReceiver", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CreateReceiverResponse CreateReceiver(CreateReceiverRequest request);

        // CODEGEN: Generating message contract since the operation CreateReceiver is not RPC nor Document wrapped.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.onvif.org/ver10/receiver/wsdl/CreateReceiver", ReplyAction="*")]
        System.IAsyncResult BeginCreateReceiver(CreateReceiverRequest request, System.AsyncCallback callback, object asyncState);
        
        CreateReceiverResponse EndCreateReceiver(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation DeleteReceiver is not RPC nor Document wrapped.
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.DeviceEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.ConfigurationEntity))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/DeleteReceiver", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        DeleteReceiverResponse DeleteReceiver(DeleteReceiverRequest request);

        // CODEGEN: Generating message contract since the operation DeleteReceiver is not RPC nor Document wrapped.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.onvif.org/ver10/receiver/wsdl/DeleteReceiver", ReplyAction="*")]
        System.IAsyncResult BeginDeleteReceiver(DeleteReceiverRequest request, System.AsyncCallback callback, object asyncState);
        
        DeleteReceiverResponse EndDeleteReceiver(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation ConfigureReceiver is not RPC nor Document wrapped.
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.DeviceEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.ConfigurationEntity))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/ConfigureReceiver", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        ConfigureReceiverResponse ConfigureReceiver(ConfigureReceiverRequest request);

        // CODEGEN: Generating message contract since the operation ConfigureReceiver is not RPC nor Document wrapped.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.onvif.org/ver10/receiver/wsdl/ConfigureReceiver", ReplyAction="*")]
        System.IAsyncResult BeginConfigureReceiver(ConfigureReceiverRequest request, System.AsyncCallback callback, object asyncState);
        
        ConfigureReceiverResponse EndConfigureReceiver(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation SetReceiverMode is not RPC nor Document wrapped.
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.DeviceEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.ConfigurationEntity))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/SetReceiverMode", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        SetReceiverModeResponse SetReceiverMode(SetReceiverModeRequest request);

        // CODEGEN: Generating message contract since the operation SetReceiverMode is not RPC nor Document wrapped.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.onvif.org/ver10/receiver/wsdl/SetReceiverMode", ReplyAction="*")]
        System.IAsyncResult BeginSetReceiverMode(SetReceiverModeRequest request, System.AsyncCallback callback, object asyncState);
        
        SetReceiverModeResponse EndSetReceiverMode(System.IAsyncResult result);
        
        // CODEGEN: Generating message contract since the operation GetReceiverState is not RPC nor Document wrapped.
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.DeviceEntity))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(onvif.services.ConfigurationEntity))]
        [System.ServiceModel.OperationContractAttribute(Action="http://www.onvif.org/ver10/receiver/wsdl/GetReceiverState", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetReceiverStateResponse GetReceiverState(GetReceiverStateRequest request);

        // CODEGEN: Generating message contract since the operation GetReceiverState is not RPC nor Document wrapped.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.onvif.org/ver10/receiver/wsdl/GetReceiverState", ReplyAction="*")]
        System.IAsyncResult BeginGetReceiverState(GetReceiverStateRequest request, System.AsyncCallback callback, object asyncState);
        
        GetReceiverStateResponse EndGetReceiverState(System.IAsyncResult result);
    }
}
