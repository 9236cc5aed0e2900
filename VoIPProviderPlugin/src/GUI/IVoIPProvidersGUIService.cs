using System;
using System.Collections.Generic;
using System.ServiceModel;
using Ozeki.Media.Codec;
using VeltaBex.GUI.Abstract;
using VoIPProviderPlugin.Config;

namespace VoIPProviderPlugin.GUI
{
    /// <summary>
    /// WCF service for VoIP provider page.
    /// </summary>
    [ServiceContract]
    public interface IVoIPProvidersGUIService : IExtensionGUIService<VoIPProviderConfig>
    {

        /// <summary>
        /// Gets the supported audio codecs.
        /// </summary>
        /// <param name="mediaType">Type of the media.</param>
        /// <returns></returns>
        [OperationContract]
        IEnumerable<CodecInfo> GetSupportedCodecs(CodecMediaType mediaType);

        /// <summary>
        /// Returns true if a license was activated.
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        bool LicenseIsActivated();

        /// <summary>
        /// Gets the default codecs payload types of an CodecMediaType.
        /// </summary>
        /// <param name="mediaType">Type of the media.</param>
        /// <returns></returns>
        [OperationContract]
        IEnumerable<int> GetDefaultCodecPayloadTypes(CodecMediaType mediaType);

        /// <summary>
        /// Return the specific VoIPProviderInfo
        /// </summary>
        /// <param name="id">VoIPProviders Id.</param>
        /// <returns></returns>
        [OperationContract]
        VoIPProviderInfo GetVoIPProviderInfo(string id);

    }
}
