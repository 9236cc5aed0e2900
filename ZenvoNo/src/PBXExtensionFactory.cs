using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.SIP;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace ZenvoNo
{
    /// <summary>
    /// Forwards every factory call to the factory set through SetExtensionFactory.
    /// </summary>
    [Export(typeof(PBXExtensionFactory))]
    [Export(typeof(IExtensionFactory))]
    internal class PBXExtensionFactory : IExtensionFactory
    {
        /// <summary>
        /// Null until SetExtensionFactory is called; every forwarding method below dereferences it,
        /// so calls made before then throw NullReferenceException.
        /// </summary>
        private IExtensionFactory extensionFactory;

        /// <summary>
        /// Set the current <see cref="IExtensionFactory"/> instance
        /// </summary>
        /// <param name="extensionFactory">The <see cref="IExtensionFactory"/> instance</param>
        public void SetExtensionFactory(IExtensionFactory extensionFactory)
        {
            // Replacing the factory affects later calls only; extensions already created are not
            // touched.
            this.extensionFactory = extensionFactory;
        }

        /// <summary>
        /// Create a SIP trunk extension using the supplied configuration
        /// </summary>
        /// <param name="config">SIP trunk configuration</param>
        /// <returns>The created extension</returns>
        public ISIPExtension CreateSIPTrunk(SIPExtensionConfiguration config)
        {
            // The result of the wrapped factory is returned unchanged.
            return this.extensionFactory.CreateSIPTrunk(config);
        }

        /// <summary>
        /// Register the specified SIP trunk
        /// </summary>
        /// <param name="extension">The SIP trunk to register</param>
        /// <returns><value>true</value> on success, otherwise <value>false</value></returns>
        public bool RegisterSIPTrunk(ISIPExtension extension)
        {
            return this.extensionFactory.RegisterSIPTrunk(extension);
        }

        /// <summary>
        /// Unregister the specified SIP trunk
        /// </summary>
        /// <param name="extension">The SIP trunk to unregister</param>
        /// <returns><value>true</value> on success, otherwise <value>false</value></returns>
        public bool UnregisterSIPTrunk(ISIPExtension extension)
        {
            return this.extensionFactory.UnregisterSIPTrunk(extension);
        }

        /// <summary>
        /// Create a SIP extension to represent a SIP client capable of making and receiving calls
        /// </summary>
        /// <param name="extensionID">The extension identifier</param>
        /// <param name="config">The extension's configuration</param>
        public ISIPClientExtension CreateSIPClientExtension(string extensionID, Ozeki.VoIP.PhoneLineConfiguration config)
        {
            // Nothing is checked here; the extension ID and configuration go straight to the
            // wrapped factory.
            return this.extensionFactory.CreateSIPClientExtension(extensionID, config);
        }

        /// <summary>
        /// Register the specified SIP client extension
        /// </summary>
        /// <param name="client">The extension to register</param>
        /// <returns><value>true</value> on success, otherwise <value>false</value></returns>
        public bool RegisterSIPClientExtension(ISIPClientExtension client)
        {
            return this.extensionFactory.RegisterSIPClientExtension(client);
        }

        /// <summary>
        /// Unregister the specified extension
        /// </summary>
        /// <param name="client">The extension to unregister</param>
        /// <returns><value>true</value> on success, otherwise <value>false</value></returns>
        public bool UnregisterSIPClientExtension(ISIPClientExtension client)
        {
            return this.extensionFactory.UnregisterSIPClientExtension(client);
        }

        /// <summary>
        /// Number of registrations for the specified identity
        /// </summary>
        /// <param name="identity">The identity, where pattern matching is enabled</param> 
        public int GetRegistrationCount(SIPAddress identity)
        {
            // The identity may be a pattern, so one call can count several registrations.
            return this.extensionFactory.GetRegistrationCount(identity);
        }

        /// <summary>
        /// Returns a list of registrations for the specified identity
        /// </summary>
        /// <param name="identity">The identity, where pattern matching is enabled</param> 
        public IEnumerable<ISIPExtension> GetRegistrations(SIPAddress identity)
        {
            // The sequence comes straight from the wrapped factory, with no copy taken here.
            return this.extensionFactory.GetRegistrations(identity);
        }
    }
}
