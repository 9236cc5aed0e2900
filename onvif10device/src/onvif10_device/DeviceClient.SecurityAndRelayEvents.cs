/*
 * Declares public completion events on the device client for zero configuration, IP address
 * filters, access policy, certificates, client certificate mode, relay outputs, auxiliary commands
 * and CA certificates. Each event is a generic EventHandler with its own event-argument type, so a
 * subscriber gets an argument object specific to that one operation. The declarations hold no
 * logic of their own; they only give callers of this partial class places to attach handlers.
 */
namespace onvif10_device
{
    public partial class DeviceClient : System.ServiceModel.ClientBase<Device>, Device {
        
        /// <summary>
        /// Each field-like event is null until a handler is attached with +=, so any code that
        /// raises it must test for null or invoke it null-conditionally.
        /// </summary>
        public event System.EventHandler<GetZeroConfigurationCompletedEventArgs> GetZeroConfigurationCompleted;
        
        public event System.EventHandler<SetZeroConfigurationCompletedEventArgs> SetZeroConfigurationCompleted;
        
        /// <summary>
        /// Handlers are held in a multicast delegate, so adding the same handler twice makes it run
        /// twice per raise, and -= removes one copy at a time.
        /// </summary>
        public event System.EventHandler<GetIPAddressFilterCompletedEventArgs> GetIPAddressFilterCompleted;
        
        public event System.EventHandler<SetIPAddressFilterCompletedEventArgs> SetIPAddressFilterCompleted;
        
        public event System.EventHandler<AddIPAddressFilterCompletedEventArgs> AddIPAddressFilterCompleted;
        
        public event System.EventHandler<RemoveIPAddressFilterCompletedEventArgs> RemoveIPAddressFilterCompleted;
        
        public event System.EventHandler<GetAccessPolicyCompletedEventArgs> GetAccessPolicyCompleted;
        
        public event System.EventHandler<SetAccessPolicyCompletedEventArgs> SetAccessPolicyCompleted;
        
        public event System.EventHandler<CreateCertificateCompletedEventArgs> CreateCertificateCompleted;
        
        public event System.EventHandler<GetCertificatesCompletedEventArgs> GetCertificatesCompleted;
        
        public event System.EventHandler<GetCertificatesStatusCompletedEventArgs> GetCertificatesStatusCompleted;
        
        public event System.EventHandler<SetCertificatesStatusCompletedEventArgs> SetCertificatesStatusCompleted;
        
        public event System.EventHandler<DeleteCertificatesCompletedEventArgs> DeleteCertificatesCompleted;
        
        public event System.EventHandler<GetPkcs10RequestCompletedEventArgs> GetPkcs10RequestCompleted;
        
        public event System.EventHandler<LoadCertificatesCompletedEventArgs> LoadCertificatesCompleted;
        
        public event System.EventHandler<GetClientCertificateModeCompletedEventArgs> GetClientCertificateModeCompleted;
        
        public event System.EventHandler<SetClientCertificateModeCompletedEventArgs> SetClientCertificateModeCompleted;
        
        /// <summary>
        /// One DeviceClient instance carries both the relay and auxiliary events and the security
        /// events, so a single subscriber can attach to all of them on the same object.
        /// </summary>
        public event System.EventHandler<GetRelayOutputsCompletedEventArgs> GetRelayOutputsCompleted;
        
        public event System.EventHandler<SetRelayOutputSettingsCompletedEventArgs> SetRelayOutputSettingsCompleted;
        
        public event System.EventHandler<SetRelayOutputStateCompletedEventArgs> SetRelayOutputStateCompleted;
        
        public event System.EventHandler<SendAuxiliaryCommandCompletedEventArgs> SendAuxiliaryCommandCompleted;
        
        public event System.EventHandler<GetCACertificatesCompletedEventArgs> GetCACertificatesCompleted;
        
        public event System.EventHandler<LoadCertificateWithPrivateKeyCompletedEventArgs> LoadCertificateWithPrivateKeyCompleted;
    }
}
