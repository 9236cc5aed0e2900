using System.IO;
using System.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Xunit;
using ZenvoNo.Config.TLS;
using ZenvoNo.CountryCode;
using ZenvoNo.TLS;

namespace ZenvoNo.Tests
{
    public class TlsAndCountryCodeTests
    {
        [Fact]
        public void CertificateFromPemFilesIsServedWithItsKeyAndAMismatchedKeyIsSkipped()
        {
            Pbx.Start(new[] { typeof(TLSCertificateConfigStore), typeof(TLSCertificateContainer) });
            var store = ServiceLocator.GetService<ITLSCertificateConfigStore>();
            var container = ServiceLocator.GetService<ITLSCertificateContainer>();
            int changes = 0;
            container.CertificatesChanged += (s, e) => changes++;

            string dir = LocationHelper.InstallDirectory;
            store.Add(new TLSCertificateConfig { Address = "127.0.0.1", CertificatePath = Path.Combine(dir, "pbx.crt"), PrivateKeyPath = Path.Combine(dir, "pbx.key") });
            store.Add(new TLSCertificateConfig { Address = "127.0.0.2", CertificatePath = Path.Combine(dir, "pbx.crt"), PrivateKeyPath = Path.Combine(dir, "other.key") });

            var certificates = container.GetCertificates();
            Assert.Equal(2, changes);
            var served = Assert.Single(certificates);
            Assert.Equal("127.0.0.1", served.Address);
            Assert.True(served.Certificate.HasPrivateKey);
            Assert.Equal("CN=pbx.test", served.Certificate.Subject);
        }

        [Fact]
        public void NumbersResolveToCountryAndAreaAndAnUnknownPrefixToNothing()
        {
            Pbx.Start(new System.Type[0], "VeltaBex.Config.User.UserDetailsConfigStore");
            // The parser is a static singleton built from the services: touched only from here on.
            LookUpNumbers();
        }

        private static void LookUpNumbers()
        {
            CountryCodeParser.Instance.Init();

            var hungary = CountryCodeParser.Instance.GetCountryCodeAndAreaCodeByPhoneNumber("+3612345678");
            Assert.Equal("Hungary", hungary.Item1.Country);
            Assert.Equal("Budapest", hungary.Item2);
            Assert.Equal("44", CountryCodeParser.Instance.GetCountryCodeByPhoneNumber("0044201234567").CountryPrefix);
            Assert.Null(CountryCodeParser.Instance.GetCountryCodeByPhoneNumber("+999123"));
        }
    }
}
