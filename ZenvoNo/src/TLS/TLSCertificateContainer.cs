using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Security.Cryptography.X509Certificates;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Configuration;
using ZenvoNo.Config.TLS;


namespace ZenvoNo.TLS
{
    /// <summary>
    /// Exported through MEF as ITLSCertificateContainer; subscribers learn of any change to the
    /// certificate configuration through CertificatesChanged.
    /// </summary>
    [Export(typeof(ITLSCertificateContainer))]
    class TLSCertificateContainer : ITLSCertificateContainer
    {
        /* It contains the configuration of the TLS certificates */
        private ITLSCertificateConfigStore tlsCertificateConfigStore;
        
        /// <summary>
        /// The config store is fetched once here, so the service locator must already hold an
        /// ITLSCertificateConfigStore when MEF builds this object.
        /// </summary>
        public TLSCertificateContainer()
        {
            tlsCertificateConfigStore = ServiceLocator.GetService<ITLSCertificateConfigStore>();
            // Added, modified and removed entries all raise the same event, so listeners must
            // reload the whole list rather than apply a single change.
            tlsCertificateConfigStore.CollectionItemAdded += ConfigurationChanged;
            tlsCertificateConfigStore.CollectionItemModified += ConfigurationChanged;
            tlsCertificateConfigStore.CollectionItemRemoved += ConfigurationChanged;
        }


        /**
         * This method queries all the certificates stored in the TLSCertificateConfigStore
         * and converts all of them into X509Certificate2 objects.  
         *
         * @return A list of CertificateInfo type
         */
        public List<CertificateInfo> GetCertificates()
        {
            var certificates = new List<CertificateInfo>();
            
            foreach (var tlsCertificateConfig in tlsCertificateConfigStore.GetAll())
            {
                // A config whose certificate cannot be created is skipped without error, so the
                // result can be shorter than the stored list or empty.
                var certificate = CertificateCreator.CreateCertificate(tlsCertificateConfig.CertificatePath,
                    tlsCertificateConfig.PrivateKeyPath);

                if (certificate != null)
                {
                    certificates.Add(new CertificateInfo(tlsCertificateConfig.Address,certificate));
                }
            }

            return certificates;
        }

        /* This contains the subscribers to the CertificatesChanged event */
        #region Observer
        public event EventHandler CertificatesChanged;

        void ConfigurationChanged(object sender, EventArgs e)
        {
            // Copying the delegate first keeps a subscriber that unsubscribes on another thread
            // from causing a null call between the check and the call.
            var handler = CertificatesChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
        #endregion
    }
}
