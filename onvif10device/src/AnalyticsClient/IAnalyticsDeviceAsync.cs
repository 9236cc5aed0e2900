namespace odm.onvif
{
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using global::onvif.services;

    public interface IAnalyticsDeviceAsync
    {
        FSharpAsync<AnalyticsEngineInput[]> CreateAnalyticsEngineControl(AnalyticsEngineControl configuration);
        FSharpAsync<Unit> SetAnalyticsEngineControl(AnalyticsEngineControl configuration, bool forcePersistence);
        FSharpAsync<AnalyticsEngineControl> GetAnalyticsEngineControl(string configurationToken);
        FSharpAsync<AnalyticsEngineControl[]> GetAnalyticsEngineControls();
        FSharpAsync<Unit> DeleteAnalyticsEngineControl(string configurationToken);
        FSharpAsync<AnalyticsEngine> GetAnalyticsEngine(string configurationToken);
        FSharpAsync<AnalyticsEngine[]> GetAnalyticsEngines();
        FSharpAsync<Unit> SetVideoAnalyticsConfiguration(VideoAnalyticsConfiguration configuration, bool forcePersistence);
        FSharpAsync<VideoAnalyticsConfiguration> GetVideoAnalyticsConfiguration(string configurationToken);
        FSharpAsync<Unit> SetAnalyticsEngineInput(AnalyticsEngineInput configuration, bool forcePersistence);
        FSharpAsync<AnalyticsEngineInput> GetAnalyticsEngineInput(string configurationToken);
        FSharpAsync<AnalyticsEngineInput[]> GetAnalyticsEngineInputs();
        FSharpAsync<AnalyticsEngineInput[]> CreateAnalyticsEngineInputs(AnalyticsEngineInput[] configuration, bool[] forcePersistence);
        FSharpAsync<Unit> DeleteAnalyticsEngineInputs(string[] configurationToken);
        FSharpAsync<string> GetAnalyticsDeviceStreamUri(StreamSetup streamSetup, string analyticsEngineControlToken);
    }
}

namespace AnalyticsClient
{
    using System;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using odm.onvif;

    [Serializable]
    internal class DeleteAnalyticsEngineControlCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<Unit>>
    {
        public string configurationToken;

        internal DeleteAnalyticsEngineControlCall(string configurationToken)
        {
            this.configurationToken = configurationToken;
        }

        public override FSharpAsync<Unit> Invoke(IAnalyticsDeviceAsync analyticsDevice)
        {
            return analyticsDevice.DeleteAnalyticsEngineControl(configurationToken);
        }
    }
}
