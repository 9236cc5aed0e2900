namespace onvif.services
{
    public class DeviceEntity { }
    public class ConfigurationEntity { }
    public class AnalyticsEngine { }
    public class AnalyticsEngineControl { }
    public class AnalyticsEngineInput { }
    public class VideoAnalyticsConfiguration { }
    public class StreamSetup { }
}
