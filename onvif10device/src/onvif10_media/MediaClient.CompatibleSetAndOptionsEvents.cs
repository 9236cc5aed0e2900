namespace onvif10_media {
    public partial class MediaClient : System.ServiceModel.ClientBase<Media>, Media {
        /// <remarks/>
        public event System.EventHandler<GetCompatibleVideoEncoderConfigurationsCompletedEventArgs> GetCompatibleVideoEncoderConfigurationsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetCompatibleVideoSourceConfigurationsCompletedEventArgs> GetCompatibleVideoSourceConfigurationsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetCompatibleAudioEncoderConfigurationsCompletedEventArgs> GetCompatibleAudioEncoderConfigurationsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetCompatibleAudioSourceConfigurationsCompletedEventArgs> GetCompatibleAudioSourceConfigurationsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetCompatibleVideoAnalyticsConfigurationsCompletedEventArgs> GetCompatibleVideoAnalyticsConfigurationsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetCompatibleMetadataConfigurationsCompletedEventArgs> GetCompatibleMetadataConfigurationsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetCompatibleAudioOutputConfigurationsCompletedEventArgs> GetCompatibleAudioOutputConfigurationsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetCompatibleAudioDecoderConfigurationsCompletedEventArgs> GetCompatibleAudioDecoderConfigurationsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SetVideoSourceConfigurationCompletedEventArgs> SetVideoSourceConfigurationCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SetVideoEncoderConfigurationCompletedEventArgs> SetVideoEncoderConfigurationCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SetAudioSourceConfigurationCompletedEventArgs> SetAudioSourceConfigurationCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SetAudioEncoderConfigurationCompletedEventArgs> SetAudioEncoderConfigurationCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SetVideoAnalyticsConfigurationCompletedEventArgs> SetVideoAnalyticsConfigurationCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SetMetadataConfigurationCompletedEventArgs> SetMetadataConfigurationCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SetAudioOutputConfigurationCompletedEventArgs> SetAudioOutputConfigurationCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SetAudioDecoderConfigurationCompletedEventArgs> SetAudioDecoderConfigurationCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetVideoSourceConfigurationOptionsCompletedEventArgs> GetVideoSourceConfigurationOptionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetVideoEncoderConfigurationOptionsCompletedEventArgs> GetVideoEncoderConfigurationOptionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetAudioSourceConfigurationOptionsCompletedEventArgs> GetAudioSourceConfigurationOptionsCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetAudioEncoderConfigurationOptionsCompletedEventArgs> GetAudioEncoderConfigurationOptionsCompleted;
    }
}
