namespace onvif10_media {
    using System;
    using System.ComponentModel;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)] public partial class AddAudioDecoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddAudioDecoderConfigurationResponse { }
    public partial class AddAudioDecoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public AddAudioDecoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class AddAudioEncoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddAudioEncoderConfigurationResponse { }
    public partial class AddAudioEncoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public AddAudioEncoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class AddAudioOutputConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddAudioOutputConfigurationResponse { }
    public partial class AddAudioOutputConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public AddAudioOutputConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class AddAudioSourceConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddAudioSourceConfigurationResponse { }
    public partial class AddAudioSourceConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public AddAudioSourceConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class AddMetadataConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddMetadataConfigurationResponse { }
    public partial class AddMetadataConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public AddMetadataConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class AddPTZConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddPTZConfigurationResponse { }
    public partial class AddPTZConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public AddPTZConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class AddVideoAnalyticsConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddVideoAnalyticsConfigurationResponse { }
    public partial class AddVideoAnalyticsConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public AddVideoAnalyticsConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class AddVideoEncoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddVideoEncoderConfigurationResponse { }
    public partial class AddVideoEncoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public AddVideoEncoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class AddVideoSourceConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class AddVideoSourceConfigurationResponse { }
    public partial class AddVideoSourceConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public AddVideoSourceConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class CreateProfileRequest { }
    [MessageContract(IsWrapped=false)] public partial class CreateProfileResponse { }
    public partial class CreateProfileCompletedEventArgs : AsyncCompletedEventArgs { public CreateProfileCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class DeleteProfileRequest { }
    [MessageContract(IsWrapped=false)] public partial class DeleteProfileResponse { }
    public partial class DeleteProfileCompletedEventArgs : AsyncCompletedEventArgs { public DeleteProfileCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioDecoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioDecoderConfigurationResponse { }
    public partial class GetAudioDecoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioDecoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioDecoderConfigurationOptionsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioDecoderConfigurationOptionsResponse { }
    public partial class GetAudioDecoderConfigurationOptionsCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioDecoderConfigurationOptionsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioDecoderConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioDecoderConfigurationsResponse { }
    public partial class GetAudioDecoderConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioDecoderConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioEncoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioEncoderConfigurationResponse { }
    public partial class GetAudioEncoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioEncoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioEncoderConfigurationOptionsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioEncoderConfigurationOptionsResponse { }
    public partial class GetAudioEncoderConfigurationOptionsCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioEncoderConfigurationOptionsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioEncoderConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioEncoderConfigurationsResponse { }
    public partial class GetAudioEncoderConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioEncoderConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioOutputConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioOutputConfigurationResponse { }
    public partial class GetAudioOutputConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioOutputConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioOutputConfigurationOptionsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioOutputConfigurationOptionsResponse { }
    public partial class GetAudioOutputConfigurationOptionsCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioOutputConfigurationOptionsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioOutputConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioOutputConfigurationsResponse { }
    public partial class GetAudioOutputConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioOutputConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioOutputsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioOutputsResponse { }
    public partial class GetAudioOutputsCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioOutputsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioSourceConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioSourceConfigurationResponse { }
    public partial class GetAudioSourceConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioSourceConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioSourceConfigurationOptionsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioSourceConfigurationOptionsResponse { }
    public partial class GetAudioSourceConfigurationOptionsCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioSourceConfigurationOptionsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioSourceConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioSourceConfigurationsResponse { }
    public partial class GetAudioSourceConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioSourceConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetAudioSourcesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetAudioSourcesResponse { }
    public partial class GetAudioSourcesCompletedEventArgs : AsyncCompletedEventArgs { public GetAudioSourcesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleAudioDecoderConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleAudioDecoderConfigurationsResponse { }
    public partial class GetCompatibleAudioDecoderConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetCompatibleAudioDecoderConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleAudioEncoderConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleAudioEncoderConfigurationsResponse { }
    public partial class GetCompatibleAudioEncoderConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetCompatibleAudioEncoderConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleAudioOutputConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleAudioOutputConfigurationsResponse { }
    public partial class GetCompatibleAudioOutputConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetCompatibleAudioOutputConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleAudioSourceConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleAudioSourceConfigurationsResponse { }
    public partial class GetCompatibleAudioSourceConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetCompatibleAudioSourceConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleMetadataConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleMetadataConfigurationsResponse { }
    public partial class GetCompatibleMetadataConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetCompatibleMetadataConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleVideoAnalyticsConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleVideoAnalyticsConfigurationsResponse { }
    public partial class GetCompatibleVideoAnalyticsConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetCompatibleVideoAnalyticsConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleVideoEncoderConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleVideoEncoderConfigurationsResponse { }
    public partial class GetCompatibleVideoEncoderConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetCompatibleVideoEncoderConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleVideoSourceConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetCompatibleVideoSourceConfigurationsResponse { }
    public partial class GetCompatibleVideoSourceConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetCompatibleVideoSourceConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetGuaranteedNumberOfVideoEncoderInstancesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetGuaranteedNumberOfVideoEncoderInstancesResponse { }
    public partial class GetGuaranteedNumberOfVideoEncoderInstancesCompletedEventArgs : AsyncCompletedEventArgs { public GetGuaranteedNumberOfVideoEncoderInstancesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetMetadataConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetMetadataConfigurationResponse { }
    public partial class GetMetadataConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public GetMetadataConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetMetadataConfigurationOptionsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetMetadataConfigurationOptionsResponse { }
    public partial class GetMetadataConfigurationOptionsCompletedEventArgs : AsyncCompletedEventArgs { public GetMetadataConfigurationOptionsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetMetadataConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetMetadataConfigurationsResponse { }
    public partial class GetMetadataConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetMetadataConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetProfileRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetProfileResponse { }
    public partial class GetProfileCompletedEventArgs : AsyncCompletedEventArgs { public GetProfileCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetProfilesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetProfilesResponse { }
    public partial class GetProfilesCompletedEventArgs : AsyncCompletedEventArgs { public GetProfilesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetServiceCapabilitiesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetServiceCapabilitiesResponse { }
    public partial class GetServiceCapabilitiesCompletedEventArgs : AsyncCompletedEventArgs { public GetServiceCapabilitiesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetSnapshotUriRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetSnapshotUriResponse { }
    public partial class GetSnapshotUriCompletedEventArgs : AsyncCompletedEventArgs { public GetSnapshotUriCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetStreamUriRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetStreamUriResponse { }
    public partial class GetStreamUriCompletedEventArgs : AsyncCompletedEventArgs { public GetStreamUriCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetVideoAnalyticsConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetVideoAnalyticsConfigurationResponse { }
    public partial class GetVideoAnalyticsConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public GetVideoAnalyticsConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetVideoAnalyticsConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetVideoAnalyticsConfigurationsResponse { }
    public partial class GetVideoAnalyticsConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetVideoAnalyticsConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetVideoEncoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetVideoEncoderConfigurationResponse { }
    public partial class GetVideoEncoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public GetVideoEncoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetVideoEncoderConfigurationOptionsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetVideoEncoderConfigurationOptionsResponse { }
    public partial class GetVideoEncoderConfigurationOptionsCompletedEventArgs : AsyncCompletedEventArgs { public GetVideoEncoderConfigurationOptionsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetVideoEncoderConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetVideoEncoderConfigurationsResponse { }
    public partial class GetVideoEncoderConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetVideoEncoderConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetVideoSourceConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetVideoSourceConfigurationResponse { }
    public partial class GetVideoSourceConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public GetVideoSourceConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetVideoSourceConfigurationOptionsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetVideoSourceConfigurationOptionsResponse { }
    public partial class GetVideoSourceConfigurationOptionsCompletedEventArgs : AsyncCompletedEventArgs { public GetVideoSourceConfigurationOptionsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetVideoSourceConfigurationsRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetVideoSourceConfigurationsResponse { }
    public partial class GetVideoSourceConfigurationsCompletedEventArgs : AsyncCompletedEventArgs { public GetVideoSourceConfigurationsCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class GetVideoSourcesRequest { }
    [MessageContract(IsWrapped=false)] public partial class GetVideoSourcesResponse { }
    public partial class GetVideoSourcesCompletedEventArgs : AsyncCompletedEventArgs { public GetVideoSourcesCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemoveAudioDecoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemoveAudioDecoderConfigurationResponse { }
    public partial class RemoveAudioDecoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public RemoveAudioDecoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemoveAudioEncoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemoveAudioEncoderConfigurationResponse { }
    public partial class RemoveAudioEncoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public RemoveAudioEncoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemoveAudioOutputConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemoveAudioOutputConfigurationResponse { }
    public partial class RemoveAudioOutputConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public RemoveAudioOutputConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemoveAudioSourceConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemoveAudioSourceConfigurationResponse { }
    public partial class RemoveAudioSourceConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public RemoveAudioSourceConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemoveMetadataConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemoveMetadataConfigurationResponse { }
    public partial class RemoveMetadataConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public RemoveMetadataConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemovePTZConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemovePTZConfigurationResponse { }
    public partial class RemovePTZConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public RemovePTZConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemoveVideoAnalyticsConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemoveVideoAnalyticsConfigurationResponse { }
    public partial class RemoveVideoAnalyticsConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public RemoveVideoAnalyticsConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemoveVideoEncoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemoveVideoEncoderConfigurationResponse { }
    public partial class RemoveVideoEncoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public RemoveVideoEncoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class RemoveVideoSourceConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class RemoveVideoSourceConfigurationResponse { }
    public partial class RemoveVideoSourceConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public RemoveVideoSourceConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetAudioDecoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetAudioDecoderConfigurationResponse { }
    public partial class SetAudioDecoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public SetAudioDecoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetAudioEncoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetAudioEncoderConfigurationResponse { }
    public partial class SetAudioEncoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public SetAudioEncoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetAudioOutputConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetAudioOutputConfigurationResponse { }
    public partial class SetAudioOutputConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public SetAudioOutputConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetAudioSourceConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetAudioSourceConfigurationResponse { }
    public partial class SetAudioSourceConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public SetAudioSourceConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetMetadataConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetMetadataConfigurationResponse { }
    public partial class SetMetadataConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public SetMetadataConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetSynchronizationPointRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetSynchronizationPointResponse { }
    public partial class SetSynchronizationPointCompletedEventArgs : AsyncCompletedEventArgs { public SetSynchronizationPointCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetVideoAnalyticsConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetVideoAnalyticsConfigurationResponse { }
    public partial class SetVideoAnalyticsConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public SetVideoAnalyticsConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetVideoEncoderConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetVideoEncoderConfigurationResponse { }
    public partial class SetVideoEncoderConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public SetVideoEncoderConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class SetVideoSourceConfigurationRequest { }
    [MessageContract(IsWrapped=false)] public partial class SetVideoSourceConfigurationResponse { }
    public partial class SetVideoSourceConfigurationCompletedEventArgs : AsyncCompletedEventArgs { public SetVideoSourceConfigurationCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class StartMulticastStreamingRequest { }
    [MessageContract(IsWrapped=false)] public partial class StartMulticastStreamingResponse { }
    public partial class StartMulticastStreamingCompletedEventArgs : AsyncCompletedEventArgs { public StartMulticastStreamingCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
    [MessageContract(IsWrapped=false)] public partial class StopMulticastStreamingRequest { }
    [MessageContract(IsWrapped=false)] public partial class StopMulticastStreamingResponse { }
    public partial class StopMulticastStreamingCompletedEventArgs : AsyncCompletedEventArgs { public StopMulticastStreamingCompletedEventArgs(object[] results, Exception e, bool cancelled, object state) : base(e, cancelled, state) { } }
}
