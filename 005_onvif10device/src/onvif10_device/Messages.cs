namespace onvif10_device {
    using System;
    using System.ComponentModel;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)] public partial class AddIPAddressFilterRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddIPAddressFilterResponse { }
    public partial class AddIPAddressFilterCompletedEventArgs : AsyncCompletedEventArgs { public AddIPAddressFilterCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class AddScopesRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddScopesResponse { }
    public partial class AddScopesCompletedEventArgs : AsyncCompletedEventArgs { public AddScopesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class CreateCertificateRequest { }
    [MessageContract(IsWrapped=false)] public partial class CreateCertificateResponse { }
    public partial class CreateCertificateCompletedEventArgs : AsyncCompletedEventArgs { public CreateCertificateCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class CreateDot1XConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class CreateDot1XConfigurationResponse { }
    public partial class CreateDot1XConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public CreateDot1XConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class CreateUsersRequest { }
    [MessageContract(IsWrapped=false)] public partial class CreateUsersResponse { }
    public partial class CreateUsersCompletedEventArgs : AsyncCompletedEventArgs { public CreateUsersCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class DeleteCertificatesRequest { }
    [MessageContract(IsWrapped=false)] public partial class DeleteCertificatesResponse { }
    public partial class DeleteCertificatesCompletedEventArgs : AsyncCompletedEventArgs { public DeleteCertificatesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class DeleteDot1XConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class DeleteDot1XConfigurationResponse { }
    public partial class DeleteDot1XConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public DeleteDot1XConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class DeleteUsersRequest { }
    [MessageContract(IsWrapped=false)] public partial class DeleteUsersResponse { }
    public partial class DeleteUsersCompletedEventArgs : AsyncCompletedEventArgs { public DeleteUsersCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAccessPolicyRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAccessPolicyResponse { }
    public partial class GetAccessPolicyCompletedEventArgs : AsyncCompletedEventArgs { public GetAccessPolicyCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCACertificatesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCACertificatesResponse { }
    public partial class GetCACertificatesCompletedEventArgs : AsyncCompletedEventArgs { public GetCACertificatesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCapabilitiesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCapabilitiesResponse { }
    public partial class GetCapabilitiesCompletedEventArgs : AsyncCompletedEventArgs { public GetCapabilitiesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCertificateInformationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCertificateInformationResponse { }
    public partial class GetCertificateInformationCompletedEventArgs : AsyncCompletedEventArgs { public GetCertificateInformationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCertificatesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCertificatesResponse { }
    public partial class GetCertificatesCompletedEventArgs : AsyncCompletedEventArgs { public GetCertificatesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCertificatesStatusRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCertificatesStatusResponse { }
    public partial class GetCertificatesStatusCompletedEventArgs : AsyncCompletedEventArgs { public GetCertificatesStatusCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetClientCertificateModeRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetClientCertificateModeResponse { }
    public partial class GetClientCertificateModeCompletedEventArgs : AsyncCompletedEventArgs { public GetClientCertificateModeCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetDNSRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetDNSResponse { }
    public partial class GetDNSCompletedEventArgs : AsyncCompletedEventArgs { public GetDNSCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetDPAddressesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetDPAddressesResponse { }
    public partial class GetDPAddressesCompletedEventArgs : AsyncCompletedEventArgs { public GetDPAddressesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetDeviceInformationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetDeviceInformationResponse { }
    public partial class GetDeviceInformationCompletedEventArgs : AsyncCompletedEventArgs { public GetDeviceInformationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetDiscoveryModeRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetDiscoveryModeResponse { }
    public partial class GetDiscoveryModeCompletedEventArgs : AsyncCompletedEventArgs { public GetDiscoveryModeCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetDot11CapabilitiesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetDot11CapabilitiesResponse { }
    public partial class GetDot11CapabilitiesCompletedEventArgs : AsyncCompletedEventArgs { public GetDot11CapabilitiesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetDot11StatusRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetDot11StatusResponse { }
    public partial class GetDot11StatusCompletedEventArgs : AsyncCompletedEventArgs { public GetDot11StatusCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetDot1XConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetDot1XConfigurationResponse { }
    public partial class GetDot1XConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public GetDot1XConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetDot1XConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetDot1XConfigurationsResponse { }
    public partial class GetDot1XConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetDot1XConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetDynamicDNSRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetDynamicDNSResponse { }
    public partial class GetDynamicDNSCompletedEventArgs : AsyncCompletedEventArgs { public GetDynamicDNSCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetEndpointReferenceRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetEndpointReferenceResponse { }
    public partial class GetEndpointReferenceCompletedEventArgs : AsyncCompletedEventArgs { public GetEndpointReferenceCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetHostnameRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetHostnameResponse { }
    public partial class GetHostnameCompletedEventArgs : AsyncCompletedEventArgs { public GetHostnameCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetIPAddressFilterRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetIPAddressFilterResponse { }
    public partial class GetIPAddressFilterCompletedEventArgs : AsyncCompletedEventArgs { public GetIPAddressFilterCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetNTPRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetNTPResponse { }
    public partial class GetNTPCompletedEventArgs : AsyncCompletedEventArgs { public GetNTPCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetNetworkDefaultGatewayRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetNetworkDefaultGatewayResponse { }
    public partial class GetNetworkDefaultGatewayCompletedEventArgs : AsyncCompletedEventArgs { public GetNetworkDefaultGatewayCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetNetworkInterfacesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetNetworkInterfacesResponse { }
    public partial class GetNetworkInterfacesCompletedEventArgs : AsyncCompletedEventArgs { public GetNetworkInterfacesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetNetworkProtocolsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetNetworkProtocolsResponse { }
    public partial class GetNetworkProtocolsCompletedEventArgs : AsyncCompletedEventArgs { public GetNetworkProtocolsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetPkcs10RequestRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetPkcs10RequestResponse { }
    public partial class GetPkcs10RequestCompletedEventArgs : AsyncCompletedEventArgs { public GetPkcs10RequestCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetRelayOutputsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetRelayOutputsResponse { }
    public partial class GetRelayOutputsCompletedEventArgs : AsyncCompletedEventArgs { public GetRelayOutputsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetRemoteDiscoveryModeRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetRemoteDiscoveryModeResponse { }
    public partial class GetRemoteDiscoveryModeCompletedEventArgs : AsyncCompletedEventArgs { public GetRemoteDiscoveryModeCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetRemoteUserRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetRemoteUserResponse { }
    public partial class GetRemoteUserCompletedEventArgs : AsyncCompletedEventArgs { public GetRemoteUserCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetScopesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetScopesResponse { }
    public partial class GetScopesCompletedEventArgs : AsyncCompletedEventArgs { public GetScopesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetServiceCapabilitiesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetServiceCapabilitiesResponse { }
    public partial class GetServiceCapabilitiesCompletedEventArgs : AsyncCompletedEventArgs { public GetServiceCapabilitiesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetServicesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetServicesResponse { }
    public partial class GetServicesCompletedEventArgs : AsyncCompletedEventArgs { public GetServicesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetSystemBackupRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetSystemBackupResponse { }
    public partial class GetSystemBackupCompletedEventArgs : AsyncCompletedEventArgs { public GetSystemBackupCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetSystemDateAndTimeRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetSystemDateAndTimeResponse { }
    public partial class GetSystemDateAndTimeCompletedEventArgs : AsyncCompletedEventArgs { public GetSystemDateAndTimeCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetSystemLogRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetSystemLogResponse { }
    public partial class GetSystemLogCompletedEventArgs : AsyncCompletedEventArgs { public GetSystemLogCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetSystemSupportInformationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetSystemSupportInformationResponse { }
    public partial class GetSystemSupportInformationCompletedEventArgs : AsyncCompletedEventArgs { public GetSystemSupportInformationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetSystemUrisRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetSystemUrisResponse { }
    public partial class GetSystemUrisCompletedEventArgs : AsyncCompletedEventArgs { public GetSystemUrisCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetUsersRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetUsersResponse { }
    public partial class GetUsersCompletedEventArgs : AsyncCompletedEventArgs { public GetUsersCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetWsdlUrlRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetWsdlUrlResponse { }
    public partial class GetWsdlUrlCompletedEventArgs : AsyncCompletedEventArgs { public GetWsdlUrlCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetZeroConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetZeroConfigurationResponse { }
    public partial class GetZeroConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public GetZeroConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class LoadCACertificatesRequest { }
    [MessageContract(IsWrapped=false)] public partial class LoadCACertificatesResponse { }
    public partial class LoadCACertificatesCompletedEventArgs : AsyncCompletedEventArgs { public LoadCACertificatesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class LoadCertificateWithPrivateKeyRequest { }
    [MessageContract(IsWrapped=false)] public partial class LoadCertificateWithPrivateKeyResponse { }
    public partial class LoadCertificateWithPrivateKeyCompletedEventArgs : AsyncCompletedEventArgs { public LoadCertificateWithPrivateKeyCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class LoadCertificatesRequest { }
    [MessageContract(IsWrapped=false)] public partial class LoadCertificatesResponse { }
    public partial class LoadCertificatesCompletedEventArgs : AsyncCompletedEventArgs { public LoadCertificatesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemoveIPAddressFilterRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemoveIPAddressFilterResponse { }
    public partial class RemoveIPAddressFilterCompletedEventArgs : AsyncCompletedEventArgs { public RemoveIPAddressFilterCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemoveScopesRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemoveScopesResponse { }
    public partial class RemoveScopesCompletedEventArgs : AsyncCompletedEventArgs { public RemoveScopesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RestoreSystemRequest { }
    [MessageContract(IsWrapped=false)] public partial class RestoreSystemResponse { }
    public partial class RestoreSystemCompletedEventArgs : AsyncCompletedEventArgs { public RestoreSystemCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class ScanAvailableDot11NetworksRequest { }
    [MessageContract(IsWrapped=false)] public partial class ScanAvailableDot11NetworksResponse { }
    public partial class ScanAvailableDot11NetworksCompletedEventArgs : AsyncCompletedEventArgs { public ScanAvailableDot11NetworksCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SendAuxiliaryCommandRequest { }
    [MessageContract(IsWrapped=false)] public partial class SendAuxiliaryCommandResponse { }
    public partial class SendAuxiliaryCommandCompletedEventArgs : AsyncCompletedEventArgs { public SendAuxiliaryCommandCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetAccessPolicyRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetAccessPolicyResponse { }
    public partial class SetAccessPolicyCompletedEventArgs : AsyncCompletedEventArgs { public SetAccessPolicyCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetCertificatesStatusRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetCertificatesStatusResponse { }
    public partial class SetCertificatesStatusCompletedEventArgs : AsyncCompletedEventArgs { public SetCertificatesStatusCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetClientCertificateModeRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetClientCertificateModeResponse { }
    public partial class SetClientCertificateModeCompletedEventArgs : AsyncCompletedEventArgs { public SetClientCertificateModeCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetDNSRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetDNSResponse { }
    public partial class SetDNSCompletedEventArgs : AsyncCompletedEventArgs { public SetDNSCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetDPAddressesRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetDPAddressesResponse { }
    public partial class SetDPAddressesCompletedEventArgs : AsyncCompletedEventArgs { public SetDPAddressesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetDiscoveryModeRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetDiscoveryModeResponse { }
    public partial class SetDiscoveryModeCompletedEventArgs : AsyncCompletedEventArgs { public SetDiscoveryModeCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetDot1XConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetDot1XConfigurationResponse { }
    public partial class SetDot1XConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public SetDot1XConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetDynamicDNSRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetDynamicDNSResponse { }
    public partial class SetDynamicDNSCompletedEventArgs : AsyncCompletedEventArgs { public SetDynamicDNSCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetHostnameRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetHostnameResponse { }
    public partial class SetHostnameCompletedEventArgs : AsyncCompletedEventArgs { public SetHostnameCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetHostnameFromDHCPRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetHostnameFromDHCPResponse { }
    public partial class SetHostnameFromDHCPCompletedEventArgs : AsyncCompletedEventArgs { public SetHostnameFromDHCPCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetIPAddressFilterRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetIPAddressFilterResponse { }
    public partial class SetIPAddressFilterCompletedEventArgs : AsyncCompletedEventArgs { public SetIPAddressFilterCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetNTPRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetNTPResponse { }
    public partial class SetNTPCompletedEventArgs : AsyncCompletedEventArgs { public SetNTPCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetNetworkDefaultGatewayRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetNetworkDefaultGatewayResponse { }
    public partial class SetNetworkDefaultGatewayCompletedEventArgs : AsyncCompletedEventArgs { public SetNetworkDefaultGatewayCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetNetworkInterfacesRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetNetworkInterfacesResponse { }
    public partial class SetNetworkInterfacesCompletedEventArgs : AsyncCompletedEventArgs { public SetNetworkInterfacesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetNetworkProtocolsRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetNetworkProtocolsResponse { }
    public partial class SetNetworkProtocolsCompletedEventArgs : AsyncCompletedEventArgs { public SetNetworkProtocolsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetRelayOutputSettingsRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetRelayOutputSettingsResponse { }
    public partial class SetRelayOutputSettingsCompletedEventArgs : AsyncCompletedEventArgs { public SetRelayOutputSettingsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetRelayOutputStateRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetRelayOutputStateResponse { }
    public partial class SetRelayOutputStateCompletedEventArgs : AsyncCompletedEventArgs { public SetRelayOutputStateCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetRemoteDiscoveryModeRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetRemoteDiscoveryModeResponse { }
    public partial class SetRemoteDiscoveryModeCompletedEventArgs : AsyncCompletedEventArgs { public SetRemoteDiscoveryModeCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetRemoteUserRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetRemoteUserResponse { }
    public partial class SetRemoteUserCompletedEventArgs : AsyncCompletedEventArgs { public SetRemoteUserCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetScopesRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetScopesResponse { }
    public partial class SetScopesCompletedEventArgs : AsyncCompletedEventArgs { public SetScopesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetSystemDateAndTimeRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetSystemDateAndTimeResponse { }
    public partial class SetSystemDateAndTimeCompletedEventArgs : AsyncCompletedEventArgs { public SetSystemDateAndTimeCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetSystemFactoryDefaultRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetSystemFactoryDefaultResponse { }
    public partial class SetSystemFactoryDefaultCompletedEventArgs : AsyncCompletedEventArgs { public SetSystemFactoryDefaultCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetUserRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetUserResponse { }
    public partial class SetUserCompletedEventArgs : AsyncCompletedEventArgs { public SetUserCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetZeroConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetZeroConfigurationResponse { }
    public partial class SetZeroConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public SetZeroConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class StartFirmwareUpgradeRequest { }
    [MessageContract(IsWrapped=false)] public partial class StartFirmwareUpgradeResponse { }
    public partial class StartFirmwareUpgradeCompletedEventArgs : AsyncCompletedEventArgs { public StartFirmwareUpgradeCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class StartSystemRestoreRequest { }
    [MessageContract(IsWrapped=false)] public partial class StartSystemRestoreResponse { }
    public partial class StartSystemRestoreCompletedEventArgs : AsyncCompletedEventArgs { public StartSystemRestoreCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SystemRebootRequest { }
    [MessageContract(IsWrapped=false)] public partial class SystemRebootResponse { }
    public partial class SystemRebootCompletedEventArgs : AsyncCompletedEventArgs { public SystemRebootCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class UpgradeSystemFirmwareRequest { }
    [MessageContract(IsWrapped=false)] public partial class UpgradeSystemFirmwareResponse { }
    public partial class UpgradeSystemFirmwareCompletedEventArgs : AsyncCompletedEventArgs { public UpgradeSystemFirmwareCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
}
