using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ozeki.Network;
using Ozeki.Network.Nat;
using Ozeki.VoIP.PBX.Configuration;
using System.ComponentModel.Composition;
using Ozeki.Media.Codec;
using Ozeki.VoIP;
using Ozeki.Media.Video;
using VeltaBex.Config.PBX;

namespace ZenvoNo
{
    /// <summary>
    /// Represents the configurator of the application.
    /// </summary>
    [Export(typeof(PBXConfigurator))]
    [Export(typeof(IConfigurator))]
    class PBXConfigurator : IConfigurator, INotifyPropertyChanged
    {
        /// <summary>
        /// The inner <see cref="IConfigurator"/>
        /// </summary>
        private IConfigurator _pbxConfigurator;

        /// <summary>
        /// Sets the inner <see cref="IConfigurator"/>
        /// </summary>
        /// <param name="pbxConfigurator"><see cref="IConfigurator"/></param>
        public void SetCurrentPBXConfigurator(IConfigurator pbxConfigurator)
        {
            // Unsubscribe from the previous configurator first, so its change notices stop being
            // forwarded. Passing the same instance again therefore still leaves exactly one
            // subscription.
            if (_pbxConfigurator != null)
            {
                _pbxConfigurator.PropertyChanged -= InnerPropertyChanged;
            }
            _pbxConfigurator = pbxConfigurator;

            // A null argument detaches the wrapper. From then on the getters return their built-in
            // defaults and the setters are ignored, and no change notice is raised.
            if (_pbxConfigurator == null)
            {
                return;
            }
            _pbxConfigurator.PropertyChanged += InnerPropertyChanged;

            // Only ListenedEndpoints is announced after a swap. Listeners of other properties are
            // not told that their values may now differ.
            OnPropertyChanged("ListenedEndpoints");
        }

        /// <summary>
        /// Notices from the inner configurator are raised again with this wrapper as the sender and
        /// the property name unchanged.
        /// </summary>
        private void InnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Sets all the configuration of the <see cref="_pbxConfigurator"/> based on the the <see cref="PBXConfig"/> object.
        /// </summary>
        /// <param name="pbxConfig">The configuration object.</param>
        public void Configure(PBXConfig pbxConfig)
        {
            // With no inner configurator, Codecs is empty and the NatConfiguration setter does
            // nothing, so the whole of Configure has no effect. Settings are not kept for a
            // configurator set later.
            foreach (var codec in Codecs)
            {
                // The video check runs first, so a video codec is disabled when video support is
                // off, even if the stored codec list names it.
                if (codec.MediaType == CodecMediaType.Video && !pbxConfig.VideoSupport)
                {
                    DisableCodec(codec.PayloadType);
                    continue;
                }

                if (pbxConfig.Codecs.Contains(codec.PayloadType))
                {
                    EnableCodec(codec.PayloadType);
                }
                else
                {
                    DisableCodec(codec.PayloadType);
                }
            }
            var traversalType = NatTraversalMethod.None;
            if (pbxConfig.NAT_TraversalEnable)
            {
                // The stored number is cast directly, so it must use the same values as
                // NatTraversalMethod. When traversal is disabled, the method is None whatever
                // number is stored.
                traversalType = (NatTraversalMethod)pbxConfig.NAT_TraversalMethod;
            }
            // The whole NAT configuration is replaced by a new object on every call, with
            // AutoDetect always on. The public address and STUN server are passed even when the
            // method is None.
            NatConfiguration = new NatConfiguration
            {
                TraversalMethodType = traversalType,
                StaticPublicAddress = pbxConfig.NAT_PublicIP,
                StunServerAddress = pbxConfig.NAT_StunServerAddress,
                AutoDetect = true
            };
        }

        #region IConfigurator implementations

        #region Properties

        /// <summary>
        /// Gets or sets the nonce (Number used ONCE) Expiration time. Unit is in seconds.
        /// </summary>
        /// <value>The nonce (Number used ONCE) Expiration time. Unit is in seconds. </value>
        public int Authentication_NonceExpirationTime
        {
            get
            {
                // Default of 30 seconds when no inner configurator is set.
                if (_pbxConfigurator == null) return 30;
                return _pbxConfigurator.Authentication_NonceExpirationTime;
            }
            set
            {
                // The value is dropped rather than stored, so it is not applied if a configurator
                // is set later.
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.Authentication_NonceExpirationTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the authentication realm. It is displayed when an incoming request fails the authentication check.
        /// </summary>
        /// <value>The Authentication realm.</value>
        public string Authentication_Realm
        {
            get
            {
                if (_pbxConfigurator == null) return "Realm";
                return _pbxConfigurator.Authentication_Realm;
            }
            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.Authentication_Realm = value;
            }
        }

        /// <summary>
        /// Gets or sets the unauth warning message of the PBX server instance
        /// </summary>
        public string Authentication_UnauthWarningMessage
        {
            get
            {
                if (_pbxConfigurator == null) return "Warn";
                return _pbxConfigurator.Authentication_UnauthWarningMessage;
            }
            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.Authentication_UnauthWarningMessage = value;
            }
        }

        /// <summary>
        /// Gets the codec info for the specified payload.
        /// </summary>
        /// <param name="payLoad">The pay load.</param>
        /// <returns><see cref="CodecInfo"/>. The info of the codec</returns>
        public CodecInfo GetCodecInfo(int payLoad)
        {
            // Returns the first codec with a matching payload type, or null when there is no match
            // or no inner configurator.
            if (_pbxConfigurator != null)
                foreach (CodecInfo codecInfo in _pbxConfigurator.Codecs)
                {
                    if (codecInfo.PayloadType == payLoad)
                        return codecInfo;
                }
            return null;
        }

        /// <summary>
        /// Gets the codec info for a specified codec name.
        /// </summary>
        /// <param name="codecName">The name of the codec.</param>
        /// <returns><see cref="CodecInfo"/>. The info of the codec</returns>
        public CodecInfo GetCodecInfo(string codecName)
        {
            if (_pbxConfigurator != null)
                foreach (CodecInfo codecInfo in _pbxConfigurator.Codecs)
                {
                    // The name comparison is exact and case-sensitive.
                    if (codecInfo.CodecName == codecName)
                        return codecInfo;
                }
            return null;
        }

        /// <summary>
        /// Gets the codec information list.
        /// </summary>
        /// <value>The codecs.</value>
        public IEnumerable<CodecInfo> Codecs
        {
            get
            {
                // A new empty collection is returned on every call, so callers never share an
                // instance.
                if (_pbxConfigurator == null) return new LinkedList<CodecInfo>();
                return _pbxConfigurator.Codecs;
            }
        }

        /// <summary>
        /// Disables the codec with the specified payload identifier.
        /// Disabling a codec means that the PBX will not use it when
        /// establishing a call.
        /// </summary>
        /// <param name="payload">The pay load.</param>
        public void DisableCodec(int payload)
        {
            if (_pbxConfigurator == null) return;
            _pbxConfigurator.DisableCodec(payload);
        }
        /// <summary>
        /// Enables the specified codec.
        /// Enabling a codec means that the PBX will use it when
        /// establishing a call.
        /// </summary>
        /// <param name="payload">The pay load.</param>
        public void EnableCodec(int payload)
        {
            // Payload 34 is never enabled through this wrapper, even when it is listed in the
            // stored codec list. Configure can still disable it, but its enabled state is
            // otherwise left as the inner configurator has it.
            if (payload == 34)
            {
                return;
            }

            if (_pbxConfigurator == null) return;
            _pbxConfigurator.EnableCodec(payload);
        }

        /// <summary>
        /// Represents a readonly EndPoint list where the PBX listens to.
        /// </summary>
        public IEnumerable<Endpoint> ListenedEndpoints
        {
            get
            {
                if (_pbxConfigurator == null) return new List<Endpoint>();
                return _pbxConfigurator.ListenedEndpoints;
            }
        }

        /// <summary>
        /// Gets or sets the NAT configuration of the PBX
        /// </summary>
        /// <value> The NAT configuration of the PBX</value>
        public NatConfiguration NatConfiguration
        {
            get
            {
                // A new default object is returned on each call, so changes made to it are lost.
                if (_pbxConfigurator == null) return new NatConfiguration();
                return _pbxConfigurator.NatConfiguration;
            }
            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.NatConfiguration = value;
            }
        }
        /// <summary>
        /// Gets or sets the NAT query interval. The NAT query interval
        /// represents the refresh interval of the nat translated IP address
        /// and port of the PBX.
        /// </summary>
        /// <value>The NAT query interval.</value>
        public int NatQueryInterval
        {
            get
            {
                // Default of 1200 when no inner configurator is set.
                if (_pbxConfigurator == null) return 1200;
                return _pbxConfigurator.NatQueryInterval;
            }
            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.NatQueryInterval = value;
            }
        }

        /// <summary>
        /// Gets or sets the default expiration time of a registration.
        /// </summary>
        /// <value>The expire time of a registration.</value>
        public int Registration_DefaultExpireTime
        {
            get
            {
                // Default of 60 when no inner configurator is set.
                if (_pbxConfigurator == null) return 60;
                return _pbxConfigurator.Registration_DefaultExpireTime;
            }
            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.Registration_DefaultExpireTime = value;
            }
        }

        /// <summary>
        /// Gets or sets the session name used by SDP
        /// </summary>
        public string SDP_SessionName
        {
            get
            {
                if (_pbxConfigurator == null) return "SDP_SessionName";
                return _pbxConfigurator.SDP_SessionName;
            }
            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.SDP_SessionName = value;
            }
        }

        /// <summary>
        /// Gets or sets the User Agent name of the PBX.
        /// </summary>
        /// <value>The user agent name.</value>
        public string Server_UserAgentName
        {
            get
            {
                if (_pbxConfigurator == null) return String.Empty;
                return _pbxConfigurator.Server_UserAgentName;
            }
            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.Server_UserAgentName = value;
            }
        }


        /// <summary>
        /// Gets or sets the intervald at which OPTION SIP message is send in order to keep the channel working.
        /// </summary>
        /// <value>The session timer interval.</value>
        public int SessionTimerInterval
        {
            get
            {
                if (_pbxConfigurator == null) return 30;
                return _pbxConfigurator.SessionTimerInterval;
            }
            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.SessionTimerInterval = value;
            }
        }
        /// <summary>
        /// Gets or sets the video quality.
        /// Heigher quality means a higher bandwidth use for
        /// voip encoders. This takes effect when establishing a call
        /// </summary>
        /// <value>The video quality.</value>
        public VideoQuality VideoEncoderQuality
        {
            get
            {
                if (_pbxConfigurator == null) return VideoQuality.High;
                return _pbxConfigurator.VideoEncoderQuality;
            }
            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.VideoEncoderQuality = value;
            }
        }

        /// <summary>
        /// Gets or sets the SRTP mode.
        /// </summary>
        /// <value>The SRTP mode.</value>
        public SRTPMode SRTPMode
        {
            get
            {
                if (_pbxConfigurator == null) return SRTPMode.Auto;
                return _pbxConfigurator.SRTPMode;

            }
            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.SRTPMode = value;
            }
        }

        #endregion

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copy the handler to a local first, so a listener that unsubscribes between the null
            // check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Gets or sets the certificates that are used by the SIP communication over TLS
        /// </summary>
        /// <value>The certificates.</value>
        public List<CertificateInfo> Certificates
        {
            get
            {
                // Unlike Codecs and ListenedEndpoints, this returns null rather than an empty list
                // when no configurator is set, so callers must check for null.
                if (_pbxConfigurator == null) return null;
                return _pbxConfigurator.Certificates;
            }

            set
            {
                if (_pbxConfigurator == null) return;
                _pbxConfigurator.Certificates = value;
            }
        }
        #endregion 

        #endregion
    }
}
