namespace onvif10_media {
    using System;
    using System.ServiceModel;

    static class MediaWsdl { public const string Ns = "http://www.onvif.org/ver10/media/wsdl"; }

    [ServiceContract(Namespace=MediaWsdl.Ns, ConfigurationName="onvif10_media.Media")]
    public interface Media {
        [OperationContract(Action=MediaWsdl.Ns + "/AddAudioDecoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddAudioDecoderConfigurationResponse AddAudioDecoderConfiguration(AddAudioDecoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/AddAudioDecoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginAddAudioDecoderConfiguration(AddAudioDecoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        AddAudioDecoderConfigurationResponse EndAddAudioDecoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/AddAudioEncoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddAudioEncoderConfigurationResponse AddAudioEncoderConfiguration(AddAudioEncoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/AddAudioEncoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginAddAudioEncoderConfiguration(AddAudioEncoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        AddAudioEncoderConfigurationResponse EndAddAudioEncoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/AddAudioOutputConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddAudioOutputConfigurationResponse AddAudioOutputConfiguration(AddAudioOutputConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/AddAudioOutputConfiguration", ReplyAction="*")]
        IAsyncResult BeginAddAudioOutputConfiguration(AddAudioOutputConfigurationRequest request, AsyncCallback callback, object asyncState);
        AddAudioOutputConfigurationResponse EndAddAudioOutputConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/AddAudioSourceConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddAudioSourceConfigurationResponse AddAudioSourceConfiguration(AddAudioSourceConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/AddAudioSourceConfiguration", ReplyAction="*")]
        IAsyncResult BeginAddAudioSourceConfiguration(AddAudioSourceConfigurationRequest request, AsyncCallback callback, object asyncState);
        AddAudioSourceConfigurationResponse EndAddAudioSourceConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/AddMetadataConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddMetadataConfigurationResponse AddMetadataConfiguration(AddMetadataConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/AddMetadataConfiguration", ReplyAction="*")]
        IAsyncResult BeginAddMetadataConfiguration(AddMetadataConfigurationRequest request, AsyncCallback callback, object asyncState);
        AddMetadataConfigurationResponse EndAddMetadataConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/AddPTZConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddPTZConfigurationResponse AddPTZConfiguration(AddPTZConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/AddPTZConfiguration", ReplyAction="*")]
        IAsyncResult BeginAddPTZConfiguration(AddPTZConfigurationRequest request, AsyncCallback callback, object asyncState);
        AddPTZConfigurationResponse EndAddPTZConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/AddVideoAnalyticsConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddVideoAnalyticsConfigurationResponse AddVideoAnalyticsConfiguration(AddVideoAnalyticsConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/AddVideoAnalyticsConfiguration", ReplyAction="*")]
        IAsyncResult BeginAddVideoAnalyticsConfiguration(AddVideoAnalyticsConfigurationRequest request, AsyncCallback callback, object asyncState);
        AddVideoAnalyticsConfigurationResponse EndAddVideoAnalyticsConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/AddVideoEncoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddVideoEncoderConfigurationResponse AddVideoEncoderConfiguration(AddVideoEncoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/AddVideoEncoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginAddVideoEncoderConfiguration(AddVideoEncoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        AddVideoEncoderConfigurationResponse EndAddVideoEncoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/AddVideoSourceConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        AddVideoSourceConfigurationResponse AddVideoSourceConfiguration(AddVideoSourceConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/AddVideoSourceConfiguration", ReplyAction="*")]
        IAsyncResult BeginAddVideoSourceConfiguration(AddVideoSourceConfigurationRequest request, AsyncCallback callback, object asyncState);
        AddVideoSourceConfigurationResponse EndAddVideoSourceConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/CreateProfile", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        CreateProfileResponse CreateProfile(CreateProfileRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/CreateProfile", ReplyAction="*")]
        IAsyncResult BeginCreateProfile(CreateProfileRequest request, AsyncCallback callback, object asyncState);
        CreateProfileResponse EndCreateProfile(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/DeleteProfile", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        DeleteProfileResponse DeleteProfile(DeleteProfileRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/DeleteProfile", ReplyAction="*")]
        IAsyncResult BeginDeleteProfile(DeleteProfileRequest request, AsyncCallback callback, object asyncState);
        DeleteProfileResponse EndDeleteProfile(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioDecoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioDecoderConfigurationResponse GetAudioDecoderConfiguration(GetAudioDecoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioDecoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginGetAudioDecoderConfiguration(GetAudioDecoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        GetAudioDecoderConfigurationResponse EndGetAudioDecoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioDecoderConfigurationOptions", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioDecoderConfigurationOptionsResponse GetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioDecoderConfigurationOptions", ReplyAction="*")]
        IAsyncResult BeginGetAudioDecoderConfigurationOptions(GetAudioDecoderConfigurationOptionsRequest request, AsyncCallback callback, object asyncState);
        GetAudioDecoderConfigurationOptionsResponse EndGetAudioDecoderConfigurationOptions(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioDecoderConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioDecoderConfigurationsResponse GetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioDecoderConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetAudioDecoderConfigurations(GetAudioDecoderConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetAudioDecoderConfigurationsResponse EndGetAudioDecoderConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioEncoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioEncoderConfigurationResponse GetAudioEncoderConfiguration(GetAudioEncoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioEncoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginGetAudioEncoderConfiguration(GetAudioEncoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        GetAudioEncoderConfigurationResponse EndGetAudioEncoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioEncoderConfigurationOptions", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioEncoderConfigurationOptionsResponse GetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioEncoderConfigurationOptions", ReplyAction="*")]
        IAsyncResult BeginGetAudioEncoderConfigurationOptions(GetAudioEncoderConfigurationOptionsRequest request, AsyncCallback callback, object asyncState);
        GetAudioEncoderConfigurationOptionsResponse EndGetAudioEncoderConfigurationOptions(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioEncoderConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioEncoderConfigurationsResponse GetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioEncoderConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetAudioEncoderConfigurations(GetAudioEncoderConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetAudioEncoderConfigurationsResponse EndGetAudioEncoderConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioOutputConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioOutputConfigurationResponse GetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioOutputConfiguration", ReplyAction="*")]
        IAsyncResult BeginGetAudioOutputConfiguration(GetAudioOutputConfigurationRequest request, AsyncCallback callback, object asyncState);
        GetAudioOutputConfigurationResponse EndGetAudioOutputConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioOutputConfigurationOptions", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioOutputConfigurationOptionsResponse GetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioOutputConfigurationOptions", ReplyAction="*")]
        IAsyncResult BeginGetAudioOutputConfigurationOptions(GetAudioOutputConfigurationOptionsRequest request, AsyncCallback callback, object asyncState);
        GetAudioOutputConfigurationOptionsResponse EndGetAudioOutputConfigurationOptions(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioOutputConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioOutputConfigurationsResponse GetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioOutputConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetAudioOutputConfigurations(GetAudioOutputConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetAudioOutputConfigurationsResponse EndGetAudioOutputConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioOutputs", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioOutputsResponse GetAudioOutputs(GetAudioOutputsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioOutputs", ReplyAction="*")]
        IAsyncResult BeginGetAudioOutputs(GetAudioOutputsRequest request, AsyncCallback callback, object asyncState);
        GetAudioOutputsResponse EndGetAudioOutputs(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioSourceConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioSourceConfigurationResponse GetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioSourceConfiguration", ReplyAction="*")]
        IAsyncResult BeginGetAudioSourceConfiguration(GetAudioSourceConfigurationRequest request, AsyncCallback callback, object asyncState);
        GetAudioSourceConfigurationResponse EndGetAudioSourceConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioSourceConfigurationOptions", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioSourceConfigurationOptionsResponse GetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioSourceConfigurationOptions", ReplyAction="*")]
        IAsyncResult BeginGetAudioSourceConfigurationOptions(GetAudioSourceConfigurationOptionsRequest request, AsyncCallback callback, object asyncState);
        GetAudioSourceConfigurationOptionsResponse EndGetAudioSourceConfigurationOptions(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioSourceConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioSourceConfigurationsResponse GetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioSourceConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetAudioSourceConfigurations(GetAudioSourceConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetAudioSourceConfigurationsResponse EndGetAudioSourceConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetAudioSources", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetAudioSourcesResponse GetAudioSources(GetAudioSourcesRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetAudioSources", ReplyAction="*")]
        IAsyncResult BeginGetAudioSources(GetAudioSourcesRequest request, AsyncCallback callback, object asyncState);
        GetAudioSourcesResponse EndGetAudioSources(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetCompatibleAudioDecoderConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCompatibleAudioDecoderConfigurationsResponse GetCompatibleAudioDecoderConfigurations(GetCompatibleAudioDecoderConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetCompatibleAudioDecoderConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetCompatibleAudioDecoderConfigurations(GetCompatibleAudioDecoderConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetCompatibleAudioDecoderConfigurationsResponse EndGetCompatibleAudioDecoderConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetCompatibleAudioEncoderConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCompatibleAudioEncoderConfigurationsResponse GetCompatibleAudioEncoderConfigurations(GetCompatibleAudioEncoderConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetCompatibleAudioEncoderConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetCompatibleAudioEncoderConfigurations(GetCompatibleAudioEncoderConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetCompatibleAudioEncoderConfigurationsResponse EndGetCompatibleAudioEncoderConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetCompatibleAudioOutputConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCompatibleAudioOutputConfigurationsResponse GetCompatibleAudioOutputConfigurations(GetCompatibleAudioOutputConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetCompatibleAudioOutputConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetCompatibleAudioOutputConfigurations(GetCompatibleAudioOutputConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetCompatibleAudioOutputConfigurationsResponse EndGetCompatibleAudioOutputConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetCompatibleAudioSourceConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCompatibleAudioSourceConfigurationsResponse GetCompatibleAudioSourceConfigurations(GetCompatibleAudioSourceConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetCompatibleAudioSourceConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetCompatibleAudioSourceConfigurations(GetCompatibleAudioSourceConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetCompatibleAudioSourceConfigurationsResponse EndGetCompatibleAudioSourceConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetCompatibleMetadataConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCompatibleMetadataConfigurationsResponse GetCompatibleMetadataConfigurations(GetCompatibleMetadataConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetCompatibleMetadataConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetCompatibleMetadataConfigurations(GetCompatibleMetadataConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetCompatibleMetadataConfigurationsResponse EndGetCompatibleMetadataConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetCompatibleVideoAnalyticsConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCompatibleVideoAnalyticsConfigurationsResponse GetCompatibleVideoAnalyticsConfigurations(GetCompatibleVideoAnalyticsConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetCompatibleVideoAnalyticsConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetCompatibleVideoAnalyticsConfigurations(GetCompatibleVideoAnalyticsConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetCompatibleVideoAnalyticsConfigurationsResponse EndGetCompatibleVideoAnalyticsConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetCompatibleVideoEncoderConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCompatibleVideoEncoderConfigurationsResponse GetCompatibleVideoEncoderConfigurations(GetCompatibleVideoEncoderConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetCompatibleVideoEncoderConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetCompatibleVideoEncoderConfigurations(GetCompatibleVideoEncoderConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetCompatibleVideoEncoderConfigurationsResponse EndGetCompatibleVideoEncoderConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetCompatibleVideoSourceConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetCompatibleVideoSourceConfigurationsResponse GetCompatibleVideoSourceConfigurations(GetCompatibleVideoSourceConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetCompatibleVideoSourceConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetCompatibleVideoSourceConfigurations(GetCompatibleVideoSourceConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetCompatibleVideoSourceConfigurationsResponse EndGetCompatibleVideoSourceConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetGuaranteedNumberOfVideoEncoderInstances", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetGuaranteedNumberOfVideoEncoderInstancesResponse GetGuaranteedNumberOfVideoEncoderInstances(GetGuaranteedNumberOfVideoEncoderInstancesRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetGuaranteedNumberOfVideoEncoderInstances", ReplyAction="*")]
        IAsyncResult BeginGetGuaranteedNumberOfVideoEncoderInstances(GetGuaranteedNumberOfVideoEncoderInstancesRequest request, AsyncCallback callback, object asyncState);
        GetGuaranteedNumberOfVideoEncoderInstancesResponse EndGetGuaranteedNumberOfVideoEncoderInstances(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetMetadataConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetMetadataConfigurationResponse GetMetadataConfiguration(GetMetadataConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetMetadataConfiguration", ReplyAction="*")]
        IAsyncResult BeginGetMetadataConfiguration(GetMetadataConfigurationRequest request, AsyncCallback callback, object asyncState);
        GetMetadataConfigurationResponse EndGetMetadataConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetMetadataConfigurationOptions", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetMetadataConfigurationOptionsResponse GetMetadataConfigurationOptions(GetMetadataConfigurationOptionsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetMetadataConfigurationOptions", ReplyAction="*")]
        IAsyncResult BeginGetMetadataConfigurationOptions(GetMetadataConfigurationOptionsRequest request, AsyncCallback callback, object asyncState);
        GetMetadataConfigurationOptionsResponse EndGetMetadataConfigurationOptions(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetMetadataConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetMetadataConfigurationsResponse GetMetadataConfigurations(GetMetadataConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetMetadataConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetMetadataConfigurations(GetMetadataConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetMetadataConfigurationsResponse EndGetMetadataConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetProfile", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetProfileResponse GetProfile(GetProfileRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetProfile", ReplyAction="*")]
        IAsyncResult BeginGetProfile(GetProfileRequest request, AsyncCallback callback, object asyncState);
        GetProfileResponse EndGetProfile(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetProfiles", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetProfilesResponse GetProfiles(GetProfilesRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetProfiles", ReplyAction="*")]
        IAsyncResult BeginGetProfiles(GetProfilesRequest request, AsyncCallback callback, object asyncState);
        GetProfilesResponse EndGetProfiles(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetServiceCapabilities", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetServiceCapabilitiesResponse GetServiceCapabilities(GetServiceCapabilitiesRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetServiceCapabilities", ReplyAction="*")]
        IAsyncResult BeginGetServiceCapabilities(GetServiceCapabilitiesRequest request, AsyncCallback callback, object asyncState);
        GetServiceCapabilitiesResponse EndGetServiceCapabilities(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetSnapshotUri", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetSnapshotUriResponse GetSnapshotUri(GetSnapshotUriRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetSnapshotUri", ReplyAction="*")]
        IAsyncResult BeginGetSnapshotUri(GetSnapshotUriRequest request, AsyncCallback callback, object asyncState);
        GetSnapshotUriResponse EndGetSnapshotUri(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetStreamUri", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetStreamUriResponse GetStreamUri(GetStreamUriRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetStreamUri", ReplyAction="*")]
        IAsyncResult BeginGetStreamUri(GetStreamUriRequest request, AsyncCallback callback, object asyncState);
        GetStreamUriResponse EndGetStreamUri(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetVideoAnalyticsConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetVideoAnalyticsConfigurationResponse GetVideoAnalyticsConfiguration(GetVideoAnalyticsConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetVideoAnalyticsConfiguration", ReplyAction="*")]
        IAsyncResult BeginGetVideoAnalyticsConfiguration(GetVideoAnalyticsConfigurationRequest request, AsyncCallback callback, object asyncState);
        GetVideoAnalyticsConfigurationResponse EndGetVideoAnalyticsConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetVideoAnalyticsConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetVideoAnalyticsConfigurationsResponse GetVideoAnalyticsConfigurations(GetVideoAnalyticsConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetVideoAnalyticsConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetVideoAnalyticsConfigurations(GetVideoAnalyticsConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetVideoAnalyticsConfigurationsResponse EndGetVideoAnalyticsConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetVideoEncoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetVideoEncoderConfigurationResponse GetVideoEncoderConfiguration(GetVideoEncoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetVideoEncoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginGetVideoEncoderConfiguration(GetVideoEncoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        GetVideoEncoderConfigurationResponse EndGetVideoEncoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetVideoEncoderConfigurationOptions", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetVideoEncoderConfigurationOptionsResponse GetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetVideoEncoderConfigurationOptions", ReplyAction="*")]
        IAsyncResult BeginGetVideoEncoderConfigurationOptions(GetVideoEncoderConfigurationOptionsRequest request, AsyncCallback callback, object asyncState);
        GetVideoEncoderConfigurationOptionsResponse EndGetVideoEncoderConfigurationOptions(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetVideoEncoderConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetVideoEncoderConfigurationsResponse GetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetVideoEncoderConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetVideoEncoderConfigurations(GetVideoEncoderConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetVideoEncoderConfigurationsResponse EndGetVideoEncoderConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetVideoSourceConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetVideoSourceConfigurationResponse GetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetVideoSourceConfiguration", ReplyAction="*")]
        IAsyncResult BeginGetVideoSourceConfiguration(GetVideoSourceConfigurationRequest request, AsyncCallback callback, object asyncState);
        GetVideoSourceConfigurationResponse EndGetVideoSourceConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetVideoSourceConfigurationOptions", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetVideoSourceConfigurationOptionsResponse GetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetVideoSourceConfigurationOptions", ReplyAction="*")]
        IAsyncResult BeginGetVideoSourceConfigurationOptions(GetVideoSourceConfigurationOptionsRequest request, AsyncCallback callback, object asyncState);
        GetVideoSourceConfigurationOptionsResponse EndGetVideoSourceConfigurationOptions(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetVideoSourceConfigurations", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetVideoSourceConfigurationsResponse GetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetVideoSourceConfigurations", ReplyAction="*")]
        IAsyncResult BeginGetVideoSourceConfigurations(GetVideoSourceConfigurationsRequest request, AsyncCallback callback, object asyncState);
        GetVideoSourceConfigurationsResponse EndGetVideoSourceConfigurations(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/GetVideoSources", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        GetVideoSourcesResponse GetVideoSources(GetVideoSourcesRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/GetVideoSources", ReplyAction="*")]
        IAsyncResult BeginGetVideoSources(GetVideoSourcesRequest request, AsyncCallback callback, object asyncState);
        GetVideoSourcesResponse EndGetVideoSources(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/RemoveAudioDecoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemoveAudioDecoderConfigurationResponse RemoveAudioDecoderConfiguration(RemoveAudioDecoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/RemoveAudioDecoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginRemoveAudioDecoderConfiguration(RemoveAudioDecoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        RemoveAudioDecoderConfigurationResponse EndRemoveAudioDecoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/RemoveAudioEncoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemoveAudioEncoderConfigurationResponse RemoveAudioEncoderConfiguration(RemoveAudioEncoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/RemoveAudioEncoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginRemoveAudioEncoderConfiguration(RemoveAudioEncoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        RemoveAudioEncoderConfigurationResponse EndRemoveAudioEncoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/RemoveAudioOutputConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemoveAudioOutputConfigurationResponse RemoveAudioOutputConfiguration(RemoveAudioOutputConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/RemoveAudioOutputConfiguration", ReplyAction="*")]
        IAsyncResult BeginRemoveAudioOutputConfiguration(RemoveAudioOutputConfigurationRequest request, AsyncCallback callback, object asyncState);
        RemoveAudioOutputConfigurationResponse EndRemoveAudioOutputConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/RemoveAudioSourceConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemoveAudioSourceConfigurationResponse RemoveAudioSourceConfiguration(RemoveAudioSourceConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/RemoveAudioSourceConfiguration", ReplyAction="*")]
        IAsyncResult BeginRemoveAudioSourceConfiguration(RemoveAudioSourceConfigurationRequest request, AsyncCallback callback, object asyncState);
        RemoveAudioSourceConfigurationResponse EndRemoveAudioSourceConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/RemoveMetadataConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemoveMetadataConfigurationResponse RemoveMetadataConfiguration(RemoveMetadataConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/RemoveMetadataConfiguration", ReplyAction="*")]
        IAsyncResult BeginRemoveMetadataConfiguration(RemoveMetadataConfigurationRequest request, AsyncCallback callback, object asyncState);
        RemoveMetadataConfigurationResponse EndRemoveMetadataConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/RemovePTZConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemovePTZConfigurationResponse RemovePTZConfiguration(RemovePTZConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/RemovePTZConfiguration", ReplyAction="*")]
        IAsyncResult BeginRemovePTZConfiguration(RemovePTZConfigurationRequest request, AsyncCallback callback, object asyncState);
        RemovePTZConfigurationResponse EndRemovePTZConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/RemoveVideoAnalyticsConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemoveVideoAnalyticsConfigurationResponse RemoveVideoAnalyticsConfiguration(RemoveVideoAnalyticsConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/RemoveVideoAnalyticsConfiguration", ReplyAction="*")]
        IAsyncResult BeginRemoveVideoAnalyticsConfiguration(RemoveVideoAnalyticsConfigurationRequest request, AsyncCallback callback, object asyncState);
        RemoveVideoAnalyticsConfigurationResponse EndRemoveVideoAnalyticsConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/RemoveVideoEncoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemoveVideoEncoderConfigurationResponse RemoveVideoEncoderConfiguration(RemoveVideoEncoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/RemoveVideoEncoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginRemoveVideoEncoderConfiguration(RemoveVideoEncoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        RemoveVideoEncoderConfigurationResponse EndRemoveVideoEncoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/RemoveVideoSourceConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        RemoveVideoSourceConfigurationResponse RemoveVideoSourceConfiguration(RemoveVideoSourceConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/RemoveVideoSourceConfiguration", ReplyAction="*")]
        IAsyncResult BeginRemoveVideoSourceConfiguration(RemoveVideoSourceConfigurationRequest request, AsyncCallback callback, object asyncState);
        RemoveVideoSourceConfigurationResponse EndRemoveVideoSourceConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/SetAudioDecoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetAudioDecoderConfigurationResponse SetAudioDecoderConfiguration(SetAudioDecoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/SetAudioDecoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginSetAudioDecoderConfiguration(SetAudioDecoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        SetAudioDecoderConfigurationResponse EndSetAudioDecoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/SetAudioEncoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetAudioEncoderConfigurationResponse SetAudioEncoderConfiguration(SetAudioEncoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/SetAudioEncoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginSetAudioEncoderConfiguration(SetAudioEncoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        SetAudioEncoderConfigurationResponse EndSetAudioEncoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/SetAudioOutputConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetAudioOutputConfigurationResponse SetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/SetAudioOutputConfiguration", ReplyAction="*")]
        IAsyncResult BeginSetAudioOutputConfiguration(SetAudioOutputConfigurationRequest request, AsyncCallback callback, object asyncState);
        SetAudioOutputConfigurationResponse EndSetAudioOutputConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/SetAudioSourceConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetAudioSourceConfigurationResponse SetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/SetAudioSourceConfiguration", ReplyAction="*")]
        IAsyncResult BeginSetAudioSourceConfiguration(SetAudioSourceConfigurationRequest request, AsyncCallback callback, object asyncState);
        SetAudioSourceConfigurationResponse EndSetAudioSourceConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/SetMetadataConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetMetadataConfigurationResponse SetMetadataConfiguration(SetMetadataConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/SetMetadataConfiguration", ReplyAction="*")]
        IAsyncResult BeginSetMetadataConfiguration(SetMetadataConfigurationRequest request, AsyncCallback callback, object asyncState);
        SetMetadataConfigurationResponse EndSetMetadataConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/SetSynchronizationPoint", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetSynchronizationPointResponse SetSynchronizationPoint(SetSynchronizationPointRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/SetSynchronizationPoint", ReplyAction="*")]
        IAsyncResult BeginSetSynchronizationPoint(SetSynchronizationPointRequest request, AsyncCallback callback, object asyncState);
        SetSynchronizationPointResponse EndSetSynchronizationPoint(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/SetVideoAnalyticsConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetVideoAnalyticsConfigurationResponse SetVideoAnalyticsConfiguration(SetVideoAnalyticsConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/SetVideoAnalyticsConfiguration", ReplyAction="*")]
        IAsyncResult BeginSetVideoAnalyticsConfiguration(SetVideoAnalyticsConfigurationRequest request, AsyncCallback callback, object asyncState);
        SetVideoAnalyticsConfigurationResponse EndSetVideoAnalyticsConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/SetVideoEncoderConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetVideoEncoderConfigurationResponse SetVideoEncoderConfiguration(SetVideoEncoderConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/SetVideoEncoderConfiguration", ReplyAction="*")]
        IAsyncResult BeginSetVideoEncoderConfiguration(SetVideoEncoderConfigurationRequest request, AsyncCallback callback, object asyncState);
        SetVideoEncoderConfigurationResponse EndSetVideoEncoderConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/SetVideoSourceConfiguration", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        SetVideoSourceConfigurationResponse SetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/SetVideoSourceConfiguration", ReplyAction="*")]
        IAsyncResult BeginSetVideoSourceConfiguration(SetVideoSourceConfigurationRequest request, AsyncCallback callback, object asyncState);
        SetVideoSourceConfigurationResponse EndSetVideoSourceConfiguration(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/StartMulticastStreaming", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        StartMulticastStreamingResponse StartMulticastStreaming(StartMulticastStreamingRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/StartMulticastStreaming", ReplyAction="*")]
        IAsyncResult BeginStartMulticastStreaming(StartMulticastStreamingRequest request, AsyncCallback callback, object asyncState);
        StartMulticastStreamingResponse EndStartMulticastStreaming(IAsyncResult result);
        [OperationContract(Action=MediaWsdl.Ns + "/StopMulticastStreaming", ReplyAction="*"), XmlSerializerFormat(SupportFaults=true)]
        StopMulticastStreamingResponse StopMulticastStreaming(StopMulticastStreamingRequest request);
        [OperationContract(AsyncPattern=true, Action=MediaWsdl.Ns + "/StopMulticastStreaming", ReplyAction="*")]
        IAsyncResult BeginStopMulticastStreaming(StopMulticastStreamingRequest request, AsyncCallback callback, object asyncState);
        StopMulticastStreamingResponse EndStopMulticastStreaming(IAsyncResult result);
    }
}
