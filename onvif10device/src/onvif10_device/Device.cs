namespace onvif10_device {
    using System;
    using System.ServiceModel;

    static class DeviceWsdl { public const string Ns = "http://www.onvif.org/ver10/device/wsdl"; }

    [ServiceContract(Namespace=DeviceWsdl.Ns, ConfigurationName="onvif10_device.Device")]
    public interface Device {
        [OperationContract(Action=DeviceWsdl.Ns + "/AddIPAddressFilter", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddIPAddressFilterResponse AddIPAddressFilter(AddIPAddressFilterRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/AddIPAddressFilter", ReplyAction="*")]
        IAsyncResult BeginAddIPAddressFilter(AddIPAddressFilterRequest request, AsyncCallback callback, object asyncState);
        AddIPAddressFilterResponse EndAddIPAddressFilter(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/AddScopes", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddScopesResponse AddScopes(AddScopesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/AddScopes", ReplyAction="*")]
        IAsyncResult BeginAddScopes(AddScopesRequest request, AsyncCallback callback, object asyncState);
        AddScopesResponse EndAddScopes(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/CreateCertificate", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        CreateCertificateResponse CreateCertificate(CreateCertificateRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/CreateCertificate", ReplyAction="*")]
        IAsyncResult BeginCreateCertificate(CreateCertificateRequest request, AsyncCallback callback, object asyncState);
        CreateCertificateResponse EndCreateCertificate(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/CreateDot1XConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        CreateDot1XConfigurationResponse CreateDot1XConfiguration(CreateDot1XConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/CreateDot1XConfiguration", ReplyAction="*")]
        IAsyncResult BeginCreateDot1XConfiguration(CreateDot1XConfigurationRequest request, AsyncCallback callback, object asyncState);
        CreateDot1XConfigurationResponse EndCreateDot1XConfiguration(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/CreateUsers", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        CreateUsersResponse CreateUsers(CreateUsersRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/CreateUsers", ReplyAction="*")]
        IAsyncResult BeginCreateUsers(CreateUsersRequest request, AsyncCallback callback, object asyncState);
        CreateUsersResponse EndCreateUsers(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/DeleteCertificates", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        DeleteCertificatesResponse DeleteCertificates(DeleteCertificatesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/DeleteCertificates", ReplyAction="*")]
        IAsyncResult BeginDeleteCertificates(DeleteCertificatesRequest request, AsyncCallback callback, object asyncState);
        DeleteCertificatesResponse EndDeleteCertificates(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/DeleteDot1XConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        DeleteDot1XConfigurationResponse DeleteDot1XConfiguration(DeleteDot1XConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/DeleteDot1XConfiguration", ReplyAction="*")]
        IAsyncResult BeginDeleteDot1XConfiguration(DeleteDot1XConfigurationRequest request, AsyncCallback callback, object asyncState);
        DeleteDot1XConfigurationResponse EndDeleteDot1XConfiguration(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/DeleteUsers", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        DeleteUsersResponse DeleteUsers(DeleteUsersRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/DeleteUsers", ReplyAction="*")]
        IAsyncResult BeginDeleteUsers(DeleteUsersRequest request, AsyncCallback callback, object asyncState);
        DeleteUsersResponse EndDeleteUsers(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetAccessPolicy", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAccessPolicyResponse GetAccessPolicy(GetAccessPolicyRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetAccessPolicy", ReplyAction="*")]
        IAsyncResult BeginGetAccessPolicy(GetAccessPolicyRequest request, AsyncCallback callback, object asyncState);
        GetAccessPolicyResponse EndGetAccessPolicy(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetCACertificates", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCACertificatesResponse GetCACertificates(GetCACertificatesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetCACertificates", ReplyAction="*")]
        IAsyncResult BeginGetCACertificates(GetCACertificatesRequest request, AsyncCallback callback, object asyncState);
        GetCACertificatesResponse EndGetCACertificates(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetCapabilities", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCapabilitiesResponse GetCapabilities(GetCapabilitiesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetCapabilities", ReplyAction="*")]
        IAsyncResult BeginGetCapabilities(GetCapabilitiesRequest request, AsyncCallback callback, object asyncState);
        GetCapabilitiesResponse EndGetCapabilities(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetCertificateInformation", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCertificateInformationResponse GetCertificateInformation(GetCertificateInformationRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetCertificateInformation", ReplyAction="*")]
        IAsyncResult BeginGetCertificateInformation(GetCertificateInformationRequest request, AsyncCallback callback, object asyncState);
        GetCertificateInformationResponse EndGetCertificateInformation(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetCertificates", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCertificatesResponse GetCertificates(GetCertificatesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetCertificates", ReplyAction="*")]
        IAsyncResult BeginGetCertificates(GetCertificatesRequest request, AsyncCallback callback, object asyncState);
        GetCertificatesResponse EndGetCertificates(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetCertificatesStatus", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCertificatesStatusResponse GetCertificatesStatus(GetCertificatesStatusRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetCertificatesStatus", ReplyAction="*")]
        IAsyncResult BeginGetCertificatesStatus(GetCertificatesStatusRequest request, AsyncCallback callback, object asyncState);
        GetCertificatesStatusResponse EndGetCertificatesStatus(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetClientCertificateMode", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetClientCertificateModeResponse GetClientCertificateMode(GetClientCertificateModeRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetClientCertificateMode", ReplyAction="*")]
        IAsyncResult BeginGetClientCertificateMode(GetClientCertificateModeRequest request, AsyncCallback callback, object asyncState);
        GetClientCertificateModeResponse EndGetClientCertificateMode(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetDNS", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetDNSResponse GetDNS(GetDNSRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetDNS", ReplyAction="*")]
        IAsyncResult BeginGetDNS(GetDNSRequest request, AsyncCallback callback, object asyncState);
        GetDNSResponse EndGetDNS(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetDPAddresses", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetDPAddressesResponse GetDPAddresses(GetDPAddressesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetDPAddresses", ReplyAction="*")]
        IAsyncResult BeginGetDPAddresses(GetDPAddressesRequest request, AsyncCallback callback, object asyncState);
        GetDPAddressesResponse EndGetDPAddresses(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetDeviceInformation", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetDeviceInformationResponse GetDeviceInformation(GetDeviceInformationRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetDeviceInformation", ReplyAction="*")]
        IAsyncResult BeginGetDeviceInformation(GetDeviceInformationRequest request, AsyncCallback callback, object asyncState);
        GetDeviceInformationResponse EndGetDeviceInformation(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetDiscoveryMode", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetDiscoveryModeResponse GetDiscoveryMode(GetDiscoveryModeRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetDiscoveryMode", ReplyAction="*")]
        IAsyncResult BeginGetDiscoveryMode(GetDiscoveryModeRequest request, AsyncCallback callback, object asyncState);
        GetDiscoveryModeResponse EndGetDiscoveryMode(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetDot11Capabilities", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetDot11CapabilitiesResponse GetDot11Capabilities(GetDot11CapabilitiesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetDot11Capabilities", ReplyAction="*")]
        IAsyncResult BeginGetDot11Capabilities(GetDot11CapabilitiesRequest request, AsyncCallback callback, object asyncState);
        GetDot11CapabilitiesResponse EndGetDot11Capabilities(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetDot11Status", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetDot11StatusResponse GetDot11Status(GetDot11StatusRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetDot11Status", ReplyAction="*")]
        IAsyncResult BeginGetDot11Status(GetDot11StatusRequest request, AsyncCallback callback, object asyncState);
        GetDot11StatusResponse EndGetDot11Status(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetDot1XConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetDot1XConfigurationResponse GetDot1XConfiguration(GetDot1XConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetDot1XConfiguration", ReplyAction="*")]
        IAsyncResult BeginGetDot1XConfiguration(GetDot1XConfigurationRequest request, AsyncCallback callback, object asyncState);
        GetDot1XConfigurationResponse EndGetDot1XConfiguration(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetDot1XConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetDot1XConfigurationsResponse GetDot1XConfigurations(GetDot1XConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetDot1XConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetDot1XConfigurations(GetDot1XConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetDot1XConfigurationsResponse EndGetDot1XConfigurations(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetDynamicDNS", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetDynamicDNSResponse GetDynamicDNS(GetDynamicDNSRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetDynamicDNS", ReplyAction="*")]
        IAsyncResult BeginGetDynamicDNS(GetDynamicDNSRequest request, AsyncCallback callback, object asyncState);
        GetDynamicDNSResponse EndGetDynamicDNS(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetEndpointReference", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetEndpointReferenceResponse GetEndpointReference(GetEndpointReferenceRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetEndpointReference", ReplyAction="*")]
        IAsyncResult BeginGetEndpointReference(GetEndpointReferenceRequest request, AsyncCallback callback, object asyncState);
        GetEndpointReferenceResponse EndGetEndpointReference(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetHostname", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetHostnameResponse GetHostname(GetHostnameRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetHostname", ReplyAction="*")]
        IAsyncResult BeginGetHostname(GetHostnameRequest request, AsyncCallback callback, object asyncState);
        GetHostnameResponse EndGetHostname(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetIPAddressFilter", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetIPAddressFilterResponse GetIPAddressFilter(GetIPAddressFilterRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetIPAddressFilter", ReplyAction="*")]
        IAsyncResult BeginGetIPAddressFilter(GetIPAddressFilterRequest request, AsyncCallback callback, object asyncState);
        GetIPAddressFilterResponse EndGetIPAddressFilter(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetNTP", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetNTPResponse GetNTP(GetNTPRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetNTP", ReplyAction="*")]
        IAsyncResult BeginGetNTP(GetNTPRequest request, AsyncCallback callback, object asyncState);
        GetNTPResponse EndGetNTP(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetNetworkDefaultGateway", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetNetworkDefaultGatewayResponse GetNetworkDefaultGateway(GetNetworkDefaultGatewayRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetNetworkDefaultGateway", ReplyAction="*")]
        IAsyncResult BeginGetNetworkDefaultGateway(GetNetworkDefaultGatewayRequest request, AsyncCallback callback, object asyncState);
        GetNetworkDefaultGatewayResponse EndGetNetworkDefaultGateway(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetNetworkInterfaces", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetNetworkInterfacesResponse GetNetworkInterfaces(GetNetworkInterfacesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetNetworkInterfaces", ReplyAction="*")]
        IAsyncResult BeginGetNetworkInterfaces(GetNetworkInterfacesRequest request, AsyncCallback callback, object asyncState);
        GetNetworkInterfacesResponse EndGetNetworkInterfaces(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetNetworkProtocols", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetNetworkProtocolsResponse GetNetworkProtocols(GetNetworkProtocolsRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetNetworkProtocols", ReplyAction="*")]
        IAsyncResult BeginGetNetworkProtocols(GetNetworkProtocolsRequest request, AsyncCallback callback, object asyncState);
        GetNetworkProtocolsResponse EndGetNetworkProtocols(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetPkcs10Request", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetPkcs10RequestResponse GetPkcs10Request(GetPkcs10RequestRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetPkcs10Request", ReplyAction="*")]
        IAsyncResult BeginGetPkcs10Request(GetPkcs10RequestRequest request, AsyncCallback callback, object asyncState);
        GetPkcs10RequestResponse EndGetPkcs10Request(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetRelayOutputs", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetRelayOutputsResponse GetRelayOutputs(GetRelayOutputsRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetRelayOutputs", ReplyAction="*")]
        IAsyncResult BeginGetRelayOutputs(GetRelayOutputsRequest request, AsyncCallback callback, object asyncState);
        GetRelayOutputsResponse EndGetRelayOutputs(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetRemoteDiscoveryMode", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetRemoteDiscoveryModeResponse GetRemoteDiscoveryMode(GetRemoteDiscoveryModeRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetRemoteDiscoveryMode", ReplyAction="*")]
        IAsyncResult BeginGetRemoteDiscoveryMode(GetRemoteDiscoveryModeRequest request, AsyncCallback callback, object asyncState);
        GetRemoteDiscoveryModeResponse EndGetRemoteDiscoveryMode(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetRemoteUser", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetRemoteUserResponse GetRemoteUser(GetRemoteUserRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetRemoteUser", ReplyAction="*")]
        IAsyncResult BeginGetRemoteUser(GetRemoteUserRequest request, AsyncCallback callback, object asyncState);
        GetRemoteUserResponse EndGetRemoteUser(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetScopes", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetScopesResponse GetScopes(GetScopesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetScopes", ReplyAction="*")]
        IAsyncResult BeginGetScopes(GetScopesRequest request, AsyncCallback callback, object asyncState);
        GetScopesResponse EndGetScopes(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetServiceCapabilities", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetServiceCapabilities", ReplyAction="*")]
        IAsyncResult BeginGetServiceCapabilities(GetServiceCapabilitiesRequest request, AsyncCallback callback, object asyncState);
        GetServiceCapabilitiesResponse EndGetServiceCapabilities(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetServices", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetServicesResponse GetServices(GetServicesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetServices", ReplyAction="*")]
        IAsyncResult BeginGetServices(GetServicesRequest request, AsyncCallback callback, object asyncState);
        GetServicesResponse EndGetServices(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetSystemBackup", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetSystemBackupResponse GetSystemBackup(GetSystemBackupRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetSystemBackup", ReplyAction="*")]
        IAsyncResult BeginGetSystemBackup(GetSystemBackupRequest request, AsyncCallback callback, object asyncState);
        GetSystemBackupResponse EndGetSystemBackup(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetSystemDateAndTime", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetSystemDateAndTimeResponse GetSystemDateAndTime(GetSystemDateAndTimeRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetSystemDateAndTime", ReplyAction="*")]
        IAsyncResult BeginGetSystemDateAndTime(GetSystemDateAndTimeRequest request, AsyncCallback callback, object asyncState);
        GetSystemDateAndTimeResponse EndGetSystemDateAndTime(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetSystemLog", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetSystemLogResponse GetSystemLog(GetSystemLogRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetSystemLog", ReplyAction="*")]
        IAsyncResult BeginGetSystemLog(GetSystemLogRequest request, AsyncCallback callback, object asyncState);
        GetSystemLogResponse EndGetSystemLog(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetSystemSupportInformation", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetSystemSupportInformationResponse GetSystemSupportInformation(GetSystemSupportInformationRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetSystemSupportInformation", ReplyAction="*")]
        IAsyncResult BeginGetSystemSupportInformation(GetSystemSupportInformationRequest request, AsyncCallback callback, object asyncState);
        GetSystemSupportInformationResponse EndGetSystemSupportInformation(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetSystemUris", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetSystemUrisResponse GetSystemUris(GetSystemUrisRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetSystemUris", ReplyAction="*")]
        IAsyncResult BeginGetSystemUris(GetSystemUrisRequest request, AsyncCallback callback, object asyncState);
        GetSystemUrisResponse EndGetSystemUris(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetUsers", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetUsersResponse GetUsers(GetUsersRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetUsers", ReplyAction="*")]
        IAsyncResult BeginGetUsers(GetUsersRequest request, AsyncCallback callback, object asyncState);
        GetUsersResponse EndGetUsers(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetWsdlUrl", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetWsdlUrlResponse GetWsdlUrl(GetWsdlUrlRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetWsdlUrl", ReplyAction="*")]
        IAsyncResult BeginGetWsdlUrl(GetWsdlUrlRequest request, AsyncCallback callback, object asyncState);
        GetWsdlUrlResponse EndGetWsdlUrl(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/GetZeroConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetZeroConfigurationResponse GetZeroConfiguration(GetZeroConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/GetZeroConfiguration", ReplyAction="*")]
        IAsyncResult BeginGetZeroConfiguration(GetZeroConfigurationRequest request, AsyncCallback callback, object asyncState);
        GetZeroConfigurationResponse EndGetZeroConfiguration(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/LoadCACertificates", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        LoadCACertificatesResponse LoadCACertificates(LoadCACertificatesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/LoadCACertificates", ReplyAction="*")]
        IAsyncResult BeginLoadCACertificates(LoadCACertificatesRequest request, AsyncCallback callback, object asyncState);
        LoadCACertificatesResponse EndLoadCACertificates(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/LoadCertificateWithPrivateKey", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        LoadCertificateWithPrivateKeyResponse LoadCertificateWithPrivateKey(LoadCertificateWithPrivateKeyRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/LoadCertificateWithPrivateKey", ReplyAction="*")]
        IAsyncResult BeginLoadCertificateWithPrivateKey(LoadCertificateWithPrivateKeyRequest request, AsyncCallback callback, object asyncState);
        LoadCertificateWithPrivateKeyResponse EndLoadCertificateWithPrivateKey(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/LoadCertificates", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        LoadCertificatesResponse LoadCertificates(LoadCertificatesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/LoadCertificates", ReplyAction="*")]
        IAsyncResult BeginLoadCertificates(LoadCertificatesRequest request, AsyncCallback callback, object asyncState);
        LoadCertificatesResponse EndLoadCertificates(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/RemoveIPAddressFilter", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemoveIPAddressFilterResponse RemoveIPAddressFilter(RemoveIPAddressFilterRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/RemoveIPAddressFilter", ReplyAction="*")]
        IAsyncResult BeginRemoveIPAddressFilter(RemoveIPAddressFilterRequest request, AsyncCallback callback, object asyncState);
        RemoveIPAddressFilterResponse EndRemoveIPAddressFilter(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/RemoveScopes", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemoveScopesResponse RemoveScopes(RemoveScopesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/RemoveScopes", ReplyAction="*")]
        IAsyncResult BeginRemoveScopes(RemoveScopesRequest request, AsyncCallback callback, object asyncState);
        RemoveScopesResponse EndRemoveScopes(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/RestoreSystem", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RestoreSystemResponse RestoreSystem(RestoreSystemRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/RestoreSystem", ReplyAction="*")]
        IAsyncResult BeginRestoreSystem(RestoreSystemRequest request, AsyncCallback callback, object asyncState);
        RestoreSystemResponse EndRestoreSystem(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/ScanAvailableDot11Networks", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        ScanAvailableDot11NetworksResponse ScanAvailableDot11Networks(ScanAvailableDot11NetworksRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/ScanAvailableDot11Networks", ReplyAction="*")]
        IAsyncResult BeginScanAvailableDot11Networks(ScanAvailableDot11NetworksRequest request, AsyncCallback callback, object asyncState);
        ScanAvailableDot11NetworksResponse EndScanAvailableDot11Networks(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SendAuxiliaryCommand", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SendAuxiliaryCommandResponse SendAuxiliaryCommand(SendAuxiliaryCommandRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SendAuxiliaryCommand", ReplyAction="*")]
        IAsyncResult BeginSendAuxiliaryCommand(SendAuxiliaryCommandRequest request, AsyncCallback callback, object asyncState);
        SendAuxiliaryCommandResponse EndSendAuxiliaryCommand(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetAccessPolicy", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetAccessPolicyResponse SetAccessPolicy(SetAccessPolicyRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetAccessPolicy", ReplyAction="*")]
        IAsyncResult BeginSetAccessPolicy(SetAccessPolicyRequest request, AsyncCallback callback, object asyncState);
        SetAccessPolicyResponse EndSetAccessPolicy(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetCertificatesStatus", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetCertificatesStatusResponse SetCertificatesStatus(SetCertificatesStatusRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetCertificatesStatus", ReplyAction="*")]
        IAsyncResult BeginSetCertificatesStatus(SetCertificatesStatusRequest request, AsyncCallback callback, object asyncState);
        SetCertificatesStatusResponse EndSetCertificatesStatus(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetClientCertificateMode", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetClientCertificateModeResponse SetClientCertificateMode(SetClientCertificateModeRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetClientCertificateMode", ReplyAction="*")]
        IAsyncResult BeginSetClientCertificateMode(SetClientCertificateModeRequest request, AsyncCallback callback, object asyncState);
        SetClientCertificateModeResponse EndSetClientCertificateMode(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetDNS", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetDNSResponse SetDNS(SetDNSRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetDNS", ReplyAction="*")]
        IAsyncResult BeginSetDNS(SetDNSRequest request, AsyncCallback callback, object asyncState);
        SetDNSResponse EndSetDNS(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetDPAddresses", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetDPAddressesResponse SetDPAddresses(SetDPAddressesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetDPAddresses", ReplyAction="*")]
        IAsyncResult BeginSetDPAddresses(SetDPAddressesRequest request, AsyncCallback callback, object asyncState);
        SetDPAddressesResponse EndSetDPAddresses(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetDiscoveryMode", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetDiscoveryModeResponse SetDiscoveryMode(SetDiscoveryModeRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetDiscoveryMode", ReplyAction="*")]
        IAsyncResult BeginSetDiscoveryMode(SetDiscoveryModeRequest request, AsyncCallback callback, object asyncState);
        SetDiscoveryModeResponse EndSetDiscoveryMode(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetDot1XConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetDot1XConfigurationResponse SetDot1XConfiguration(SetDot1XConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetDot1XConfiguration", ReplyAction="*")]
        IAsyncResult BeginSetDot1XConfiguration(SetDot1XConfigurationRequest request, AsyncCallback callback, object asyncState);
        SetDot1XConfigurationResponse EndSetDot1XConfiguration(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetDynamicDNS", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetDynamicDNSResponse SetDynamicDNS(SetDynamicDNSRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetDynamicDNS", ReplyAction="*")]
        IAsyncResult BeginSetDynamicDNS(SetDynamicDNSRequest request, AsyncCallback callback, object asyncState);
        SetDynamicDNSResponse EndSetDynamicDNS(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetHostname", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetHostnameResponse SetHostname(SetHostnameRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetHostname", ReplyAction="*")]
        IAsyncResult BeginSetHostname(SetHostnameRequest request, AsyncCallback callback, object asyncState);
        SetHostnameResponse EndSetHostname(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetHostnameFromDHCP", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetHostnameFromDHCPResponse SetHostnameFromDHCP(SetHostnameFromDHCPRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetHostnameFromDHCP", ReplyAction="*")]
        IAsyncResult BeginSetHostnameFromDHCP(SetHostnameFromDHCPRequest request, AsyncCallback callback, object asyncState);
        SetHostnameFromDHCPResponse EndSetHostnameFromDHCP(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetIPAddressFilter", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetIPAddressFilterResponse SetIPAddressFilter(SetIPAddressFilterRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetIPAddressFilter", ReplyAction="*")]
        IAsyncResult BeginSetIPAddressFilter(SetIPAddressFilterRequest request, AsyncCallback callback, object asyncState);
        SetIPAddressFilterResponse EndSetIPAddressFilter(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetNTP", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetNTPResponse SetNTP(SetNTPRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetNTP", ReplyAction="*")]
        IAsyncResult BeginSetNTP(SetNTPRequest request, AsyncCallback callback, object asyncState);
        SetNTPResponse EndSetNTP(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetNetworkDefaultGateway", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetNetworkDefaultGatewayResponse SetNetworkDefaultGateway(SetNetworkDefaultGatewayRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetNetworkDefaultGateway", ReplyAction="*")]
        IAsyncResult BeginSetNetworkDefaultGateway(SetNetworkDefaultGatewayRequest request, AsyncCallback callback, object asyncState);
        SetNetworkDefaultGatewayResponse EndSetNetworkDefaultGateway(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetNetworkInterfaces", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetNetworkInterfacesResponse SetNetworkInterfaces(SetNetworkInterfacesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetNetworkInterfaces", ReplyAction="*")]
        IAsyncResult BeginSetNetworkInterfaces(SetNetworkInterfacesRequest request, AsyncCallback callback, object asyncState);
        SetNetworkInterfacesResponse EndSetNetworkInterfaces(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetNetworkProtocols", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetNetworkProtocolsResponse SetNetworkProtocols(SetNetworkProtocolsRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetNetworkProtocols", ReplyAction="*")]
        IAsyncResult BeginSetNetworkProtocols(SetNetworkProtocolsRequest request, AsyncCallback callback, object asyncState);
        SetNetworkProtocolsResponse EndSetNetworkProtocols(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetRelayOutputSettings", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetRelayOutputSettingsResponse SetRelayOutputSettings(SetRelayOutputSettingsRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetRelayOutputSettings", ReplyAction="*")]
        IAsyncResult BeginSetRelayOutputSettings(SetRelayOutputSettingsRequest request, AsyncCallback callback, object asyncState);
        SetRelayOutputSettingsResponse EndSetRelayOutputSettings(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetRelayOutputState", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetRelayOutputStateResponse SetRelayOutputState(SetRelayOutputStateRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetRelayOutputState", ReplyAction="*")]
        IAsyncResult BeginSetRelayOutputState(SetRelayOutputStateRequest request, AsyncCallback callback, object asyncState);
        SetRelayOutputStateResponse EndSetRelayOutputState(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetRemoteDiscoveryMode", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetRemoteDiscoveryModeResponse SetRemoteDiscoveryMode(SetRemoteDiscoveryModeRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetRemoteDiscoveryMode", ReplyAction="*")]
        IAsyncResult BeginSetRemoteDiscoveryMode(SetRemoteDiscoveryModeRequest request, AsyncCallback callback, object asyncState);
        SetRemoteDiscoveryModeResponse EndSetRemoteDiscoveryMode(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetRemoteUser", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetRemoteUserResponse SetRemoteUser(SetRemoteUserRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetRemoteUser", ReplyAction="*")]
        IAsyncResult BeginSetRemoteUser(SetRemoteUserRequest request, AsyncCallback callback, object asyncState);
        SetRemoteUserResponse EndSetRemoteUser(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetScopes", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetScopesResponse SetScopes(SetScopesRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetScopes", ReplyAction="*")]
        IAsyncResult BeginSetScopes(SetScopesRequest request, AsyncCallback callback, object asyncState);
        SetScopesResponse EndSetScopes(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetSystemDateAndTime", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetSystemDateAndTimeResponse SetSystemDateAndTime(SetSystemDateAndTimeRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetSystemDateAndTime", ReplyAction="*")]
        IAsyncResult BeginSetSystemDateAndTime(SetSystemDateAndTimeRequest request, AsyncCallback callback, object asyncState);
        SetSystemDateAndTimeResponse EndSetSystemDateAndTime(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetSystemFactoryDefault", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetSystemFactoryDefaultResponse SetSystemFactoryDefault(SetSystemFactoryDefaultRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetSystemFactoryDefault", ReplyAction="*")]
        IAsyncResult BeginSetSystemFactoryDefault(SetSystemFactoryDefaultRequest request, AsyncCallback callback, object asyncState);
        SetSystemFactoryDefaultResponse EndSetSystemFactoryDefault(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetUser", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetUserResponse SetUser(SetUserRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetUser", ReplyAction="*")]
        IAsyncResult BeginSetUser(SetUserRequest request, AsyncCallback callback, object asyncState);
        SetUserResponse EndSetUser(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SetZeroConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetZeroConfigurationResponse SetZeroConfiguration(SetZeroConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SetZeroConfiguration", ReplyAction="*")]
        IAsyncResult BeginSetZeroConfiguration(SetZeroConfigurationRequest request, AsyncCallback callback, object asyncState);
        SetZeroConfigurationResponse EndSetZeroConfiguration(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/StartFirmwareUpgrade", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        StartFirmwareUpgradeResponse StartFirmwareUpgrade(StartFirmwareUpgradeRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/StartFirmwareUpgrade", ReplyAction="*")]
        IAsyncResult BeginStartFirmwareUpgrade(StartFirmwareUpgradeRequest request, AsyncCallback callback, object asyncState);
        StartFirmwareUpgradeResponse EndStartFirmwareUpgrade(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/StartSystemRestore", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        StartSystemRestoreResponse StartSystemRestore(StartSystemRestoreRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/StartSystemRestore", ReplyAction="*")]
        IAsyncResult BeginStartSystemRestore(StartSystemRestoreRequest request, AsyncCallback callback, object asyncState);
        StartSystemRestoreResponse EndStartSystemRestore(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/SystemReboot", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SystemRebootResponse SystemReboot(SystemRebootRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/SystemReboot", ReplyAction="*")]
        IAsyncResult BeginSystemReboot(SystemRebootRequest request, AsyncCallback callback, object asyncState);
        SystemRebootResponse EndSystemReboot(IAsyncResult result);
        [OperationContract(Action=DeviceWsdl.Ns + "/UpgradeSystemFirmware", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        UpgradeSystemFirmwareResponse UpgradeSystemFirmware(UpgradeSystemFirmwareRequest request);
        [OperationContract(AsyncPattern=true, Action=DeviceWsdl.Ns + "/UpgradeSystemFirmware", ReplyAction="*")]
        IAsyncResult BeginUpgradeSystemFirmware(UpgradeSystemFirmwareRequest request, AsyncCallback callback, object asyncState);
        UpgradeSystemFirmwareResponse EndUpgradeSystemFirmware(IAsyncResult result);
    }
}
