/*
 * Declares a WCF client for the Device service contract: the class derives from
 * ClientBase<Device>, so the base class builds the channel, and it also implements Device itself.
 * It declares one completion event per operation, each carrying its own EventArgs type for the
 * outcome. Its constructors only pass endpoint settings to the base class, which then owns the
 * channel.
 */
namespace onvif10_device {
    
    
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        
        /// <summary>
        /// Handlers get a GetServicesCompletedEventArgs; the other events follow the same pattern,
        /// one per operation.
        /// </summary>
        public event System.EventHandler<GetServicesCompletedEventArgs> GetServicesCompleted;
        
        public event System.EventHandler<GetServiceCapabilitiesCompletedEventArgs> GetServiceCapabilitiesCompleted;
        
        public event System.EventHandler<GetDeviceInformationCompletedEventArgs> GetDeviceInformationCompleted;
        
        public event System.EventHandler<SetSystemDateAndTimeCompletedEventArgs> SetSystemDateAndTimeCompleted;
        
        public event System.EventHandler<GetSystemDateAndTimeCompletedEventArgs> GetSystemDateAndTimeCompleted;
        
        public event System.EventHandler<SetSystemFactoryDefaultCompletedEventArgs> SetSystemFactoryDefaultCompleted;
        
        public event System.EventHandler<UpgradeSystemFirmwareCompletedEventArgs> UpgradeSystemFirmwareCompleted;
        
        public event System.EventHandler<SystemRebootCompletedEventArgs> SystemRebootCompleted;
        
        public event System.EventHandler<RestoreSystemCompletedEventArgs> RestoreSystemCompleted;
        
        public event System.EventHandler<GetSystemBackupCompletedEventArgs> GetSystemBackupCompleted;
        
        public event System.EventHandler<GetSystemLogCompletedEventArgs> GetSystemLogCompleted;
        
        public event System.EventHandler<GetSystemSupportInformationCompletedEventArgs> GetSystemSupportInformationCompleted;
        
        public event System.EventHandler<GetScopesCompletedEventArgs> GetScopesCompleted;
        
        public event System.EventHandler<SetScopesCompletedEventArgs> SetScopesCompleted;
        
        public event System.EventHandler<AddScopesCompletedEventArgs> AddScopesCompleted;
        
        public event System.EventHandler<RemoveScopesCompletedEventArgs> RemoveScopesCompleted;
        
        public event System.EventHandler<GetDiscoveryModeCompletedEventArgs> GetDiscoveryModeCompleted;
        
        public event System.EventHandler<SetDiscoveryModeCompletedEventArgs> SetDiscoveryModeCompleted;
        
        public event System.EventHandler<GetRemoteDiscoveryModeCompletedEventArgs> GetRemoteDiscoveryModeCompleted;
        
        public event System.EventHandler<SetRemoteDiscoveryModeCompletedEventArgs> SetRemoteDiscoveryModeCompleted;
        
        public event System.EventHandler<GetDPAddressesCompletedEventArgs> GetDPAddressesCompleted;
        
        public event System.EventHandler<SetDPAddressesCompletedEventArgs> SetDPAddressesCompleted;
        
        public event System.EventHandler<GetEndpointReferenceCompletedEventArgs> GetEndpointReferenceCompleted;
        
        /// <summary>
        /// The base class looks up the contract's endpoint in the application configuration, so
        /// exactly one matching endpoint must be configured.
        /// </summary>
        public DeviceClient() {
        }
        
        /// <summary>
        /// The name picks a named endpoint element from configuration, for when several endpoints
        /// serve the same contract.
        /// </summary>
        public DeviceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <summary>
        /// The configured endpoint supplies the binding and behaviors, while the given address
        /// string replaces the address stored in configuration.
        /// </summary>
        public DeviceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// Same as the string overload, but takes a ready EndpointAddress, so identity or headers
        /// can come with the address.
        /// </summary>
        public DeviceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <summary>
        /// No configuration file is read: the caller's binding and address fully define the
        /// channel, for example when building the client in code.
        /// </summary>
        public DeviceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
    }
}
