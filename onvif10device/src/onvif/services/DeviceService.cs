using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace onvif.services
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class NetworkCapabilities1 : INotifyPropertyChanged
    {
        private bool iPFilterField;
        private bool iPFilterFieldSpecified;
        private bool zeroConfigurationField;
        private bool zeroConfigurationFieldSpecified;
        private bool iPVersion6Field;
        private bool iPVersion6FieldSpecified;
        private bool dynDNSField;
        private bool dynDNSFieldSpecified;
        private bool dot11ConfigurationField;
        private bool dot11ConfigurationFieldSpecified;
        private bool hostnameFromDHCPField;
        private bool hostnameFromDHCPFieldSpecified;
        private int nTPField;
        private bool nTPFieldSpecified;
        private XmlAttribute[] anyAttrField;

        [XmlAttribute]
        public bool IPFilter
        {
            get { return iPFilterField; }
            set
            {
                iPFilterField = value;
                RaisePropertyChanged("IPFilter");
            }
        }

        [XmlIgnore]
        public bool IPFilterSpecified
        {
            get { return iPFilterFieldSpecified; }
            set
            {
                iPFilterFieldSpecified = value;
                RaisePropertyChanged("IPFilterSpecified");
            }
        }

        [XmlAttribute]
        public bool ZeroConfiguration
        {
            get { return zeroConfigurationField; }
            set
            {
                zeroConfigurationField = value;
                RaisePropertyChanged("ZeroConfiguration");
            }
        }

        [XmlIgnore]
        public bool ZeroConfigurationSpecified
        {
            get { return zeroConfigurationFieldSpecified; }
            set
            {
                zeroConfigurationFieldSpecified = value;
                RaisePropertyChanged("ZeroConfigurationSpecified");
            }
        }

        [XmlAttribute]
        public bool IPVersion6
        {
            get { return iPVersion6Field; }
            set
            {
                iPVersion6Field = value;
                RaisePropertyChanged("IPVersion6");
            }
        }

        [XmlIgnore]
        public bool IPVersion6Specified
        {
            get { return iPVersion6FieldSpecified; }
            set
            {
                iPVersion6FieldSpecified = value;
                RaisePropertyChanged("IPVersion6Specified");
            }
        }

        [XmlAttribute]
        public bool DynDNS
        {
            get { return dynDNSField; }
            set
            {
                dynDNSField = value;
                RaisePropertyChanged("DynDNS");
            }
        }

        [XmlIgnore]
        public bool DynDNSSpecified
        {
            get { return dynDNSFieldSpecified; }
            set
            {
                dynDNSFieldSpecified = value;
                RaisePropertyChanged("DynDNSSpecified");
            }
        }

        [XmlAttribute]
        public bool Dot11Configuration
        {
            get { return dot11ConfigurationField; }
            set
            {
                dot11ConfigurationField = value;
                RaisePropertyChanged("Dot11Configuration");
            }
        }

        [XmlIgnore]
        public bool Dot11ConfigurationSpecified
        {
            get { return dot11ConfigurationFieldSpecified; }
            set
            {
                dot11ConfigurationFieldSpecified = value;
                RaisePropertyChanged("Dot11ConfigurationSpecified");
            }
        }

        [XmlAttribute]
        public bool HostnameFromDHCP
        {
            get { return hostnameFromDHCPField; }
            set
            {
                hostnameFromDHCPField = value;
                RaisePropertyChanged("HostnameFromDHCP");
            }
        }

        [XmlIgnore]
        public bool HostnameFromDHCPSpecified
        {
            get { return hostnameFromDHCPFieldSpecified; }
            set
            {
                hostnameFromDHCPFieldSpecified = value;
                RaisePropertyChanged("HostnameFromDHCPSpecified");
            }
        }

        [XmlAttribute]
        public int NTP
        {
            get { return nTPField; }
            set
            {
                nTPField = value;
                RaisePropertyChanged("NTP");
            }
        }

        [XmlIgnore]
        public bool NTPSpecified
        {
            get { return nTPFieldSpecified; }
            set
            {
                nTPFieldSpecified = value;
                RaisePropertyChanged("NTPSpecified");
            }
        }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get { return anyAttrField; }
            set
            {
                anyAttrField = value;
                RaisePropertyChanged("AnyAttr");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler securityCapabilities1PropertyChangedHandler = PropertyChanged;
            if (securityCapabilities1PropertyChangedHandler != null)
            {
                securityCapabilities1PropertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class SecurityCapabilities1 : INotifyPropertyChanged
    {
        private bool tLS10Field;
        private bool tLS10FieldSpecified;
        private bool tLS11Field;
        private bool tLS11FieldSpecified;
        private bool tLS12Field;
        private bool tLS12FieldSpecified;
        private bool onboardKeyGenerationField;
        private bool onboardKeyGenerationFieldSpecified;
        private bool accessPolicyConfigField;
        private bool accessPolicyConfigFieldSpecified;
        private bool defaultAccessPolicyField;
        private bool defaultAccessPolicyFieldSpecified;
        private bool dot1XField;
        private bool dot1XFieldSpecified;
        private bool remoteUserHandlingField;
        private bool remoteUserHandlingFieldSpecified;
        private bool x509TokenField;
        private bool x509TokenFieldSpecified;
        private bool sAMLTokenField;
        private bool sAMLTokenFieldSpecified;
        private bool kerberosTokenField;
        private bool kerberosTokenFieldSpecified;
        private bool usernameTokenField;
        private bool usernameTokenFieldSpecified;
        private bool httpDigestField;
        private bool httpDigestFieldSpecified;
        private bool rELTokenField;
        private bool rELTokenFieldSpecified;
        private int[] supportedEAPMethodsField;
        private XmlAttribute[] anyAttrField;

        [XmlAttribute("TLS1.0")]
        public bool TLS10
        {
            get { return tLS10Field; }
            set
            {
                tLS10Field = value;
                RaisePropertyChanged("TLS10");
            }
        }

        [XmlIgnore]
        public bool TLS10Specified
        {
            get { return tLS10FieldSpecified; }
            set
            {
                tLS10FieldSpecified = value;
                RaisePropertyChanged("TLS10Specified");
            }
        }

        [XmlAttribute("TLS1.1")]
        public bool TLS11
        {
            get { return tLS11Field; }
            set
            {
                tLS11Field = value;
                RaisePropertyChanged("TLS11");
            }
        }

        [XmlIgnore]
        public bool TLS11Specified
        {
            get { return tLS11FieldSpecified; }
            set
            {
                tLS11FieldSpecified = value;
                RaisePropertyChanged("TLS11Specified");
            }
        }

        [XmlAttribute("TLS1.2")]
        public bool TLS12
        {
            get { return tLS12Field; }
            set
            {
                tLS12Field = value;
                RaisePropertyChanged("TLS12");
            }
        }

        [XmlIgnore]
        public bool TLS12Specified
        {
            get { return tLS12FieldSpecified; }
            set
            {
                tLS12FieldSpecified = value;
                RaisePropertyChanged("TLS12Specified");
            }
        }

        [XmlAttribute]
        public bool OnboardKeyGeneration
        {
            get { return onboardKeyGenerationField; }
            set
            {
                onboardKeyGenerationField = value;
                RaisePropertyChanged("OnboardKeyGeneration");
            }
        }

        [XmlIgnore]
        public bool OnboardKeyGenerationSpecified
        {
            get { return onboardKeyGenerationFieldSpecified; }
            set
            {
                onboardKeyGenerationFieldSpecified = value;
                RaisePropertyChanged("OnboardKeyGenerationSpecified");
            }
        }

        [XmlAttribute]
        public bool AccessPolicyConfig
        {
            get { return accessPolicyConfigField; }
            set
            {
                accessPolicyConfigField = value;
                RaisePropertyChanged("AccessPolicyConfig");
            }
        }

        [XmlIgnore]
        public bool AccessPolicyConfigSpecified
        {
            get { return accessPolicyConfigFieldSpecified; }
            set
            {
                accessPolicyConfigFieldSpecified = value;
                RaisePropertyChanged("AccessPolicyConfigSpecified");
            }
        }

        [XmlAttribute]
        public bool DefaultAccessPolicy
        {
            get { return defaultAccessPolicyField; }
            set
            {
                defaultAccessPolicyField = value;
                RaisePropertyChanged("DefaultAccessPolicy");
            }
        }

        [XmlIgnore]
        public bool DefaultAccessPolicySpecified
        {
            get { return defaultAccessPolicyFieldSpecified; }
            set
            {
                defaultAccessPolicyFieldSpecified = value;
                RaisePropertyChanged("DefaultAccessPolicySpecified");
            }
        }

        [XmlAttribute]
        public bool Dot1X
        {
            get { return dot1XField; }
            set
            {
                dot1XField = value;
                RaisePropertyChanged("Dot1X");
            }
        }

        [XmlIgnore]
        public bool Dot1XSpecified
        {
            get { return dot1XFieldSpecified; }
            set
            {
                dot1XFieldSpecified = value;
                RaisePropertyChanged("Dot1XSpecified");
            }
        }

        [XmlAttribute]
        public bool RemoteUserHandling
        {
            get { return remoteUserHandlingField; }
            set
            {
                remoteUserHandlingField = value;
                RaisePropertyChanged("RemoteUserHandling");
            }
        }

        [XmlIgnore]
        public bool RemoteUserHandlingSpecified
        {
            get { return remoteUserHandlingFieldSpecified; }
            set
            {
                remoteUserHandlingFieldSpecified = value;
                RaisePropertyChanged("RemoteUserHandlingSpecified");
            }
        }

        [XmlAttribute("X.509Token")]
        public bool X509Token
        {
            get { return x509TokenField; }
            set
            {
                x509TokenField = value;
                RaisePropertyChanged("X509Token");
            }
        }

        [XmlIgnore]
        public bool X509TokenSpecified
        {
            get { return x509TokenFieldSpecified; }
            set
            {
                x509TokenFieldSpecified = value;
                RaisePropertyChanged("X509TokenSpecified");
            }
        }

        [XmlAttribute]
        public bool SAMLToken
        {
            get { return sAMLTokenField; }
            set
            {
                sAMLTokenField = value;
                RaisePropertyChanged("SAMLToken");
            }
        }

        [XmlIgnore]
        public bool SAMLTokenSpecified
        {
            get { return sAMLTokenFieldSpecified; }
            set
            {
                sAMLTokenFieldSpecified = value;
                RaisePropertyChanged("SAMLTokenSpecified");
            }
        }

        [XmlAttribute]
        public bool KerberosToken
        {
            get { return kerberosTokenField; }
            set
            {
                kerberosTokenField = value;
                RaisePropertyChanged("KerberosToken");
            }
        }

        [XmlIgnore]
        public bool KerberosTokenSpecified
        {
            get { return kerberosTokenFieldSpecified; }
            set
            {
                kerberosTokenFieldSpecified = value;
                RaisePropertyChanged("KerberosTokenSpecified");
            }
        }

        [XmlAttribute]
        public bool UsernameToken
        {
            get { return usernameTokenField; }
            set
            {
                usernameTokenField = value;
                RaisePropertyChanged("UsernameToken");
            }
        }

        [XmlIgnore]
        public bool UsernameTokenSpecified
        {
            get { return usernameTokenFieldSpecified; }
            set
            {
                usernameTokenFieldSpecified = value;
                RaisePropertyChanged("UsernameTokenSpecified");
            }
        }

        [XmlAttribute]
        public bool HttpDigest
        {
            get { return httpDigestField; }
            set
            {
                httpDigestField = value;
                RaisePropertyChanged("HttpDigest");
            }
        }

        [XmlIgnore]
        public bool HttpDigestSpecified
        {
            get { return httpDigestFieldSpecified; }
            set
            {
                httpDigestFieldSpecified = value;
                RaisePropertyChanged("HttpDigestSpecified");
            }
        }

        [XmlAttribute]
        public bool RELToken
        {
            get { return rELTokenField; }
            set
            {
                rELTokenField = value;
                RaisePropertyChanged("RELToken");
            }
        }

        [XmlIgnore]
        public bool RELTokenSpecified
        {
            get { return rELTokenFieldSpecified; }
            set
            {
                rELTokenFieldSpecified = value;
                RaisePropertyChanged("RELTokenSpecified");
            }
        }

        [XmlAttribute]
        public int[] SupportedEAPMethods
        {
            get { return supportedEAPMethodsField; }
            set
            {
                supportedEAPMethodsField = value;
                RaisePropertyChanged("SupportedEAPMethods");
            }
        }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get { return anyAttrField; }
            set
            {
                anyAttrField = value;
                RaisePropertyChanged("AnyAttr");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler securityCapabilities1PropertyChangedHandler = PropertyChanged;
            if (securityCapabilities1PropertyChangedHandler != null)
            {
                securityCapabilities1PropertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [DesignerCategory("code")]
    [DebuggerStepThrough]
    [XmlType(Namespace = "http://www.onvif.org/ver10/device/wsdl")]
    public class SystemCapabilities1 : INotifyPropertyChanged
    {
        private bool discoveryResolveField;
        private bool discoveryResolveFieldSpecified;
        private bool discoveryByeField;
        private bool discoveryByeFieldSpecified;
        private bool remoteDiscoveryField;
        private bool remoteDiscoveryFieldSpecified;
        private bool systemBackupField;
        private bool systemBackupFieldSpecified;
        private bool systemLoggingField;
        private bool systemLoggingFieldSpecified;
        private bool firmwareUpgradeField;
        private bool firmwareUpgradeFieldSpecified;
        private bool httpFirmwareUpgradeField;
        private bool httpFirmwareUpgradeFieldSpecified;
        private bool httpSystemBackupField;
        private bool httpSystemBackupFieldSpecified;
        private bool httpSystemLoggingField;
        private bool httpSystemLoggingFieldSpecified;
        private bool httpSupportInformationField;
        private bool httpSupportInformationFieldSpecified;
        private XmlAttribute[] anyAttrField;

        [XmlAttribute]
        public bool DiscoveryResolve
        {
            get { return discoveryResolveField; }
            set
            {
                discoveryResolveField = value;
                RaisePropertyChanged("DiscoveryResolve");
            }
        }

        [XmlIgnore]
        public bool DiscoveryResolveSpecified
        {
            get { return discoveryResolveFieldSpecified; }
            set
            {
                discoveryResolveFieldSpecified = value;
                RaisePropertyChanged("DiscoveryResolveSpecified");
            }
        }

        [XmlAttribute]
        public bool DiscoveryBye
        {
            get { return discoveryByeField; }
            set
            {
                discoveryByeField = value;
                RaisePropertyChanged("DiscoveryBye");
            }
        }

        [XmlIgnore]
        public bool DiscoveryByeSpecified
        {
            get { return discoveryByeFieldSpecified; }
            set
            {
                discoveryByeFieldSpecified = value;
                RaisePropertyChanged("DiscoveryByeSpecified");
            }
        }

        [XmlAttribute]
        public bool RemoteDiscovery
        {
            get { return remoteDiscoveryField; }
            set
            {
                remoteDiscoveryField = value;
                RaisePropertyChanged("RemoteDiscovery");
            }
        }

        [XmlIgnore]
        public bool RemoteDiscoverySpecified
        {
            get { return remoteDiscoveryFieldSpecified; }
            set
            {
                remoteDiscoveryFieldSpecified = value;
                RaisePropertyChanged("RemoteDiscoverySpecified");
            }
        }

        [XmlAttribute]
        public bool SystemBackup
        {
            get { return systemBackupField; }
            set
            {
                systemBackupField = value;
                RaisePropertyChanged("SystemBackup");
            }
        }

        [XmlIgnore]
        public bool SystemBackupSpecified
        {
            get { return systemBackupFieldSpecified; }
            set
            {
                systemBackupFieldSpecified = value;
                RaisePropertyChanged("SystemBackupSpecified");
            }
        }

        [XmlAttribute]
        public bool SystemLogging
        {
            get { return systemLoggingField; }
            set
            {
                systemLoggingField = value;
                RaisePropertyChanged("SystemLogging");
            }
        }

        [XmlIgnore]
        public bool SystemLoggingSpecified
        {
            get { return systemLoggingFieldSpecified; }
            set
            {
                systemLoggingFieldSpecified = value;
                RaisePropertyChanged("SystemLoggingSpecified");
            }
        }

        [XmlAttribute]
        public bool FirmwareUpgrade
        {
            get { return firmwareUpgradeField; }
            set
            {
                firmwareUpgradeField = value;
                RaisePropertyChanged("FirmwareUpgrade");
            }
        }

        [XmlIgnore]
        public bool FirmwareUpgradeSpecified
        {
            get { return firmwareUpgradeFieldSpecified; }
            set
            {
                firmwareUpgradeFieldSpecified = value;
                RaisePropertyChanged("FirmwareUpgradeSpecified");
            }
        }

        [XmlAttribute]
        public bool HttpFirmwareUpgrade
        {
            get { return httpFirmwareUpgradeField; }
            set
            {
                httpFirmwareUpgradeField = value;
                RaisePropertyChanged("HttpFirmwareUpgrade");
            }
        }

        [XmlIgnore]
        public bool HttpFirmwareUpgradeSpecified
        {
            get { return httpFirmwareUpgradeFieldSpecified; }
            set
            {
                httpFirmwareUpgradeFieldSpecified = value;
                RaisePropertyChanged("HttpFirmwareUpgradeSpecified");
            }
        }

        [XmlAttribute]
        public bool HttpSystemBackup
        {
            get { return httpSystemBackupField; }
            set
            {
                httpSystemBackupField = value;
                RaisePropertyChanged("HttpSystemBackup");
            }
        }

        [XmlIgnore]
        public bool HttpSystemBackupSpecified
        {
            get { return httpSystemBackupFieldSpecified; }
            set
            {
                httpSystemBackupFieldSpecified = value;
                RaisePropertyChanged("HttpSystemBackupSpecified");
            }
        }

        [XmlAttribute]
        public bool HttpSystemLogging
        {
            get { return httpSystemLoggingField; }
            set
            {
                httpSystemLoggingField = value;
                RaisePropertyChanged("HttpSystemLogging");
            }
        }

        [XmlIgnore]
        public bool HttpSystemLoggingSpecified
        {
            get { return httpSystemLoggingFieldSpecified; }
            set
            {
                httpSystemLoggingFieldSpecified = value;
                RaisePropertyChanged("HttpSystemLoggingSpecified");
            }
        }

        [XmlAttribute]
        public bool HttpSupportInformation
        {
            get { return httpSupportInformationField; }
            set
            {
                httpSupportInformationField = value;
                RaisePropertyChanged("HttpSupportInformation");
            }
        }

        [XmlIgnore]
        public bool HttpSupportInformationSpecified
        {
            get { return httpSupportInformationFieldSpecified; }
            set
            {
                httpSupportInformationFieldSpecified = value;
                RaisePropertyChanged("HttpSupportInformationSpecified");
            }
        }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get { return anyAttrField; }
            set
            {
                anyAttrField = value;
                RaisePropertyChanged("AnyAttr");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler systemCapabilities1PropertyChangedHandler = PropertyChanged;
            if (systemCapabilities1PropertyChangedHandler != null)
            {
                systemCapabilities1PropertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("System.Xml", "4.0.30319.17929")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://www.w3.org/2004/08/xop/include")]
    public class Include : INotifyPropertyChanged
    {
        private XmlElement[] anyField;
        private string hrefField;
        private XmlAttribute[] anyAttrField;

        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any
        {
            get { return anyField; }
            set
            {
                anyField = value;
                RaisePropertyChanged("Any");
            }
        }

        [XmlAttribute(DataType = "anyURI")]
        public string href
        {
            get { return hrefField; }
            set
            {
                hrefField = value;
                RaisePropertyChanged("href");
            }
        }

        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get { return anyAttrField; }
            set
            {
                anyAttrField = value;
                RaisePropertyChanged("AnyAttr");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler includePropertyChangedHandler = PropertyChanged;
            if (includePropertyChangedHandler != null)
            {
                includePropertyChangedHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
