/*
 * Wraps analytics device operations as F# function objects that build deferred asynchronous
 * computations. Most operations come as a pair. A Call object holds one operation's arguments and,
 * when applied to an IAnalyticsDeviceAsync client, returns that client's async method for those
 * arguments. A Workflow object holds a client factory plus the same arguments; invoking it with
 * unit calls the factory, then uses the default async builder's Bind so the Call runs on the
 * client once the factory's async yields it. Instances share nothing except the factory and
 * argument references they were given.
 */
namespace AnalyticsClient
{
  using System;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using odm.onvif;

  internal static partial class AnalyticsOperations
  {
    /// <summary>
    /// Binds the client async to a DeleteAnalyticsEngineControlCall built from the token; with a
    /// unit result, the async just completes once that call finishes.
    /// </summary>
    [Serializable]
    internal class DeviceTokenDeleteControlWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      /// <summary>
      /// The client factory, invoked once per Invoke; the async it returns decides when, and
      /// whether, a client reaches the call object.
      /// </summary>
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      /// <summary>
      /// Read only when Invoke runs and copied into a fresh call object, so changing this public
      /// field afterwards does not affect an async that was already built.
      /// </summary>
      public string configurationToken;

      internal DeviceTokenDeleteControlWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, string configurationToken)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configurationToken = configurationToken;
      }

      /// <summary>
      /// F# represents the unit value as null, hence Invoke(null) on the factory. Bind hands the
      /// client to the call object only if the factory's async succeeds; a failure or cancellation
      /// there surfaces from this async, and no device operation starts.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, Unit>(this.GetAnalyticsDeviceClient.Invoke(null),
            new DeleteAnalyticsEngineControlCall(this.configurationToken));
      }
    }

    /// <summary>
    /// Applying this to a client returns the client's CreateAnalyticsEngineControl async as is,
    /// with no retries, checks or result mapping, so the array result is exactly what that async
    /// produces.
    /// </summary>
    [Serializable]
    internal class CreateAnalyticsEngineControlCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<global::onvif.services.AnalyticsEngineInput[]>>
    {
      public global::onvif.services.AnalyticsEngineControl configuration;

      internal CreateAnalyticsEngineControlCall(global::onvif.services.AnalyticsEngineControl configuration)
      {
        this.configuration = configuration;
      }

      /// <summary>
      /// The client arrives from the workflow's Bind; it is not checked here, so a null client
      /// throws NullReferenceException at this call inside the running async.
      /// </summary>
      public override FSharpAsync<global::onvif.services.AnalyticsEngineInput[]> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.CreateAnalyticsEngineControl(configuration);
      }
    }

    /// <summary>
    /// Same binding shape as the delete workflow, except that the array returned by the device call
    /// flows through Bind and becomes this workflow's result.
    /// </summary>
    [Serializable]
    internal class CreateAnalyticsEngineControlWorkflow : FSharpFunc<Unit, FSharpAsync<global::onvif.services.AnalyticsEngineInput[]>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public global::onvif.services.AnalyticsEngineControl configuration;

      internal CreateAnalyticsEngineControlWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, global::onvif.services.AnalyticsEngineControl configuration)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configuration = configuration;
      }

      /// <summary>
      /// Only the factory call and the construction of the call object happen here. Because F#
      /// asyncs start only when run, for example with Async.RunSynchronously or Async.Start, the
      /// device operation begins when the caller runs the returned value, and each run repeats it.
      /// </summary>
      public override FSharpAsync<global::onvif.services.AnalyticsEngineInput[]> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, global::onvif.services.AnalyticsEngineInput[]>(this.GetAnalyticsDeviceClient.Invoke(null),
            new CreateAnalyticsEngineControlCall(this.configuration));
      }
    }

    /// <summary>
    /// Forwards forcePersistence exactly as given; whether the device keeps the change beyond a
    /// restart is left to the client and device.
    /// </summary>
    [Serializable]
    internal class SetAnalyticsEngineControlCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<Unit>>
    {
      public global::onvif.services.AnalyticsEngineControl configuration;

      /// <summary>
      /// Stored apart from the configuration so that the same control object can be sent with
      /// either setting.
      /// </summary>
      public bool forcePersistence;

      internal SetAnalyticsEngineControlCall(global::onvif.services.AnalyticsEngineControl configuration, bool forcePersistence)
      {
        this.configuration = configuration;
        this.forcePersistence = forcePersistence;
      }

      public override FSharpAsync<Unit> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.SetAnalyticsEngineControl(configuration, forcePersistence);
      }
    }

    /// <summary>
    /// Produces a unit async, so a caller learns of success only by the async completing and of
    /// failure only by its exception.
    /// </summary>
    [Serializable]
    internal class SetAnalyticsEngineControlWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public global::onvif.services.AnalyticsEngineControl configuration;

      public bool forcePersistence;

      internal SetAnalyticsEngineControlWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, global::onvif.services.AnalyticsEngineControl configuration, bool forcePersistence)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configuration = configuration;
        this.forcePersistence = forcePersistence;
      }

      /// <summary>
      /// The bool is copied by value into the new call object here, so flipping forcePersistence on
      /// this workflow after Invoke leaves an already built async sending the old value.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, Unit>(this.GetAnalyticsDeviceClient.Invoke(null),
            new SetAnalyticsEngineControlCall(this.configuration, this.forcePersistence));
      }
    }

    /// <summary>
    /// Passes the token through unchanged; a null or empty token is not rejected here and reaches
    /// the client as is.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEngineControlCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<global::onvif.services.AnalyticsEngineControl>>
    {
      public string configurationToken;

      internal GetAnalyticsEngineControlCall(string configurationToken)
      {
        this.configurationToken = configurationToken;
      }

      public override FSharpAsync<global::onvif.services.AnalyticsEngineControl> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.GetAnalyticsEngineControl(configurationToken);
      }
    }

    /// <summary>
    /// Example: built with token "t1", Invoke calls the factory, and when the resulting async is
    /// run and yields client c, a new GetAnalyticsEngineControlCall("t1") is applied to c. The
    /// workflow's result is whatever c.GetAnalyticsEngineControl("t1") returns.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEngineControlWorkflow : FSharpFunc<Unit, FSharpAsync<global::onvif.services.AnalyticsEngineControl>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public string configurationToken;

      internal GetAnalyticsEngineControlWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, string configurationToken)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configurationToken = configurationToken;
      }

      public override FSharpAsync<global::onvif.services.AnalyticsEngineControl> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, global::onvif.services.AnalyticsEngineControl>(this.GetAnalyticsDeviceClient.Invoke(null),
            new GetAnalyticsEngineControlCall(this.configurationToken));
      }
    }

    /// <summary>
    /// Takes no arguments, so the object stores nothing and any two instances behave the same.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEngineControlsCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<global::onvif.services.AnalyticsEngineControl[]>>
    {
      internal GetAnalyticsEngineControlsCall()
      {
      }

      /// <summary>
      /// The array from the client is returned without copying or filtering; an empty array passes
      /// through as empty.
      /// </summary>
      public override FSharpAsync<global::onvif.services.AnalyticsEngineControl[]> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.GetAnalyticsEngineControls();
      }
    }

    /// <summary>
    /// Holds only the factory, because listing all controls needs no per-call input.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEngineControlsWorkflow : FSharpFunc<Unit, FSharpAsync<global::onvif.services.AnalyticsEngineControl[]>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      internal GetAnalyticsEngineControlsWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
      }

      /// <summary>
      /// A new stateless call object is still allocated on every Invoke, so repeated invocations
      /// never share one.
      /// </summary>
      public override FSharpAsync<global::onvif.services.AnalyticsEngineControl[]> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, global::onvif.services.AnalyticsEngineControl[]>(this.GetAnalyticsDeviceClient.Invoke(null),
            new GetAnalyticsEngineControlsCall());
      }
    }

    /// <summary>
    /// The token field feeds GetAnalyticsEngine, not GetAnalyticsEngineControl, so the same kind of
    /// string selects a different kind of object here than in the control call above.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEngineCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<global::onvif.services.AnalyticsEngine>>
    {
      public string configurationToken;

      internal GetAnalyticsEngineCall(string configurationToken)
      {
        this.configurationToken = configurationToken;
      }

      public override FSharpAsync<global::onvif.services.AnalyticsEngine> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.GetAnalyticsEngine(configurationToken);
      }
    }

    /// <summary>
    /// Mirrors the control lookup workflow but resolves to a single AnalyticsEngine.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEngineWorkflow : FSharpFunc<Unit, FSharpAsync<global::onvif.services.AnalyticsEngine>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public string configurationToken;

      internal GetAnalyticsEngineWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, string configurationToken)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configurationToken = configurationToken;
      }

      /// <summary>
      /// If the factory's async yields a client but GetAnalyticsEngine then fails, the exception
      /// comes out of this bound async; nothing here catches it.
      /// </summary>
      public override FSharpAsync<global::onvif.services.AnalyticsEngine> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, global::onvif.services.AnalyticsEngine>(this.GetAnalyticsDeviceClient.Invoke(null),
            new GetAnalyticsEngineCall(this.configurationToken));
      }
    }

    /// <summary>
    /// The stateless counterpart for listing engines; like the other list calls, it forwards
    /// nothing to the client.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEnginesCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<global::onvif.services.AnalyticsEngine[]>>
    {
      internal GetAnalyticsEnginesCall()
      {
      }

      public override FSharpAsync<global::onvif.services.AnalyticsEngine[]> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.GetAnalyticsEngines();
      }
    }

    /// <summary>
    /// Runs the factory and then lists engines, in that order; the list request cannot start before
    /// a client exists.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEnginesWorkflow : FSharpFunc<Unit, FSharpAsync<global::onvif.services.AnalyticsEngine[]>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      internal GetAnalyticsEnginesWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
      }

      public override FSharpAsync<global::onvif.services.AnalyticsEngine[]> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, global::onvif.services.AnalyticsEngine[]>(this.GetAnalyticsDeviceClient.Invoke(null),
            new GetAnalyticsEnginesCall());
      }
    }

    /// <summary>
    /// Sends a whole VideoAnalyticsConfiguration with the persistence flag, in the same argument
    /// order as the other setters.
    /// </summary>
    [Serializable]
    internal class SetVideoAnalyticsConfigurationCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<Unit>>
    {
      public global::onvif.services.VideoAnalyticsConfiguration configuration;

      public bool forcePersistence;

      internal SetVideoAnalyticsConfigurationCall(global::onvif.services.VideoAnalyticsConfiguration configuration, bool forcePersistence)
      {
        this.configuration = configuration;
        this.forcePersistence = forcePersistence;
      }

      public override FSharpAsync<Unit> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.SetVideoAnalyticsConfiguration(configuration, forcePersistence);
      }
    }

    /// <summary>
    /// Keeps its own copies of the factory, configuration and flag fields, which are handed to a
    /// new call object each time Invoke runs.
    /// </summary>
    [Serializable]
    internal class SetVideoAnalyticsConfigurationWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public global::onvif.services.VideoAnalyticsConfiguration configuration;

      public bool forcePersistence;

      internal SetVideoAnalyticsConfigurationWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, global::onvif.services.VideoAnalyticsConfiguration configuration, bool forcePersistence)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configuration = configuration;
        this.forcePersistence = forcePersistence;
      }

      /// <summary>
      /// The order inside Bind matters: the client must be resolved first, since the call object
      /// needs it as its only input.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, Unit>(this.GetAnalyticsDeviceClient.Invoke(null),
            new SetVideoAnalyticsConfigurationCall(this.configuration, this.forcePersistence));
      }
    }

    /// <summary>
    /// Despite the field name, this holds an AnalyticsEngineInput, which is sent to
    /// SetAnalyticsEngineInput.
    /// </summary>
    [Serializable]
    internal class SetAnalyticsEngineInputCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<Unit>>
    {
      public global::onvif.services.AnalyticsEngineInput configuration;

      public bool forcePersistence;

      internal SetAnalyticsEngineInputCall(global::onvif.services.AnalyticsEngineInput configuration, bool forcePersistence)
      {
        this.configuration = configuration;
        this.forcePersistence = forcePersistence;
      }

      public override FSharpAsync<Unit> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.SetAnalyticsEngineInput(configuration, forcePersistence);
      }
    }

    /// <summary>
    /// Same structure as the other setter workflows; only the input type and the client method
    /// differ.
    /// </summary>
    [Serializable]
    internal class SetAnalyticsEngineInputWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public global::onvif.services.AnalyticsEngineInput configuration;

      public bool forcePersistence;

      internal SetAnalyticsEngineInputWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, global::onvif.services.AnalyticsEngineInput configuration, bool forcePersistence)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configuration = configuration;
        this.forcePersistence = forcePersistence;
      }

      /// <summary>
      /// Invoking this twice builds two independent asyncs, each of which calls the factory's async
      /// and the device setter when it runs.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, Unit>(this.GetAnalyticsDeviceClient.Invoke(null),
            new SetAnalyticsEngineInputCall(this.configuration, this.forcePersistence));
      }
    }

    /// <summary>
    /// Looks up one engine input by token; the result type is a single AnalyticsEngineInput rather
    /// than an array.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEngineInputCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<global::onvif.services.AnalyticsEngineInput>>
    {
      public string configurationToken;

      internal GetAnalyticsEngineInputCall(string configurationToken)
      {
        this.configurationToken = configurationToken;
      }

      public override FSharpAsync<global::onvif.services.AnalyticsEngineInput> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.GetAnalyticsEngineInput(configurationToken);
      }
    }

    /// <summary>
    /// Pairs the token with the factory so that a caller can hold a ready-to-run lookup and start
    /// it later.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEngineInputWorkflow : FSharpFunc<Unit, FSharpAsync<global::onvif.services.AnalyticsEngineInput>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public string configurationToken;

      internal GetAnalyticsEngineInputWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, string configurationToken)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configurationToken = configurationToken;
      }

      public override FSharpAsync<global::onvif.services.AnalyticsEngineInput> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, global::onvif.services.AnalyticsEngineInput>(this.GetAnalyticsDeviceClient.Invoke(null),
            new GetAnalyticsEngineInputCall(this.configurationToken));
      }
    }

    /// <summary>
    /// Returns every input the client reports, as an array, without arguments.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEngineInputsCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<global::onvif.services.AnalyticsEngineInput[]>>
    {
      internal GetAnalyticsEngineInputsCall()
      {
      }

      public override FSharpAsync<global::onvif.services.AnalyticsEngineInput[]> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.GetAnalyticsEngineInputs();
      }
    }

    /// <summary>
    /// List workflow for inputs, with the same factory-then-call order as the other list workflows.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsEngineInputsWorkflow : FSharpFunc<Unit, FSharpAsync<global::onvif.services.AnalyticsEngineInput[]>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      internal GetAnalyticsEngineInputsWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
      }

      public override FSharpAsync<global::onvif.services.AnalyticsEngineInput[]> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, global::onvif.services.AnalyticsEngineInput[]>(this.GetAnalyticsDeviceClient.Invoke(null),
            new GetAnalyticsEngineInputsCall());
      }
    }

    /// <summary>
    /// Two arguments are needed, the stream setup and an engine control token, and the client
    /// returns the stream URI as a plain string.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsDeviceStreamUriCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<string>>
    {
      /// <summary>
      /// Passed first to the client, ahead of the control token; swapping the order in the call
      /// below would not compile because the types differ.
      /// </summary>
      public global::onvif.services.StreamSetup streamSetup;

      public string analyticsEngineControlToken;

      internal GetAnalyticsDeviceStreamUriCall(global::onvif.services.StreamSetup streamSetup, string analyticsEngineControlToken)
      {
        this.streamSetup = streamSetup;
        this.analyticsEngineControlToken = analyticsEngineControlToken;
      }

      /// <summary>
      /// The string is returned untouched, so no URI parsing or validation happens here.
      /// </summary>
      public override FSharpAsync<string> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.GetAnalyticsDeviceStreamUri(streamSetup, analyticsEngineControlToken);
      }
    }

    /// <summary>
    /// Carries both stream arguments alongside the factory and copies both references into the call
    /// object at Invoke time.
    /// </summary>
    [Serializable]
    internal class GetAnalyticsDeviceStreamUriWorkflow : FSharpFunc<Unit, FSharpAsync<string>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public global::onvif.services.StreamSetup streamSetup;

      public string analyticsEngineControlToken;

      internal GetAnalyticsDeviceStreamUriWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, global::onvif.services.StreamSetup streamSetup, string analyticsEngineControlToken)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.streamSetup = streamSetup;
        this.analyticsEngineControlToken = analyticsEngineControlToken;
      }

      /// <summary>
      /// A caller running this async receives the URI string, or the exception raised by the
      /// factory's async or by the client.
      /// </summary>
      public override FSharpAsync<string> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, string>(this.GetAnalyticsDeviceClient.Invoke(null),
            new GetAnalyticsDeviceStreamUriCall(this.streamSetup, this.analyticsEngineControlToken));
      }
    }

    /// <summary>
    /// Fetches one VideoAnalyticsConfiguration by token through the client.
    /// </summary>
    [Serializable]
    internal class GetVideoAnalyticsConfigurationCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<global::onvif.services.VideoAnalyticsConfiguration>>
    {
      public string configurationToken;

      internal GetVideoAnalyticsConfigurationCall(string configurationToken)
      {
        this.configurationToken = configurationToken;
      }

      public override FSharpAsync<global::onvif.services.VideoAnalyticsConfiguration> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.GetVideoAnalyticsConfiguration(configurationToken);
      }
    }

    /// <summary>
    /// Same token-based lookup workflow shape, producing a VideoAnalyticsConfiguration.
    /// </summary>
    [Serializable]
    internal class GetVideoAnalyticsConfigurationWorkflow : FSharpFunc<Unit, FSharpAsync<global::onvif.services.VideoAnalyticsConfiguration>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public string configurationToken;

      internal GetVideoAnalyticsConfigurationWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, string configurationToken)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configurationToken = configurationToken;
      }

      public override FSharpAsync<global::onvif.services.VideoAnalyticsConfiguration> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, global::onvif.services.VideoAnalyticsConfiguration>(this.GetAnalyticsDeviceClient.Invoke(null),
            new GetVideoAnalyticsConfigurationCall(this.configurationToken));
      }
    }

    /// <summary>
    /// Creates several inputs in one device call, taking an array of inputs and a separate array of
    /// persistence flags.
    /// </summary>
    [Serializable]
    internal class CreateAnalyticsEngineInputsCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<global::onvif.services.AnalyticsEngineInput[]>>
    {
      public global::onvif.services.AnalyticsEngineInput[] configuration;

      /// <summary>
      /// The same array object is handed on, not copied; its length is not compared with
      /// configuration here, and an empty or null array reaches the client as is.
      /// </summary>
      public bool[] forcePersistence;

      internal CreateAnalyticsEngineInputsCall(global::onvif.services.AnalyticsEngineInput[] configuration, bool[] forcePersistence)
      {
        this.configuration = configuration;
        this.forcePersistence = forcePersistence;
      }

      public override FSharpAsync<global::onvif.services.AnalyticsEngineInput[]> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        // Returns the array the client produces for the creation request, so any returned inputs
        // come straight from the device call.
        return analyticsDevice.CreateAnalyticsEngineInputs(configuration, forcePersistence);
      }
    }

    /// <summary>
    /// Holds both arrays by reference, so changing their elements before the async runs changes
    /// what is sent.
    /// </summary>
    [Serializable]
    internal class CreateAnalyticsEngineInputsWorkflow : FSharpFunc<Unit, FSharpAsync<global::onvif.services.AnalyticsEngineInput[]>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public global::onvif.services.AnalyticsEngineInput[] configuration;

      public bool[] forcePersistence;

      internal CreateAnalyticsEngineInputsWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, global::onvif.services.AnalyticsEngineInput[] configuration, bool[] forcePersistence)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configuration = configuration;
        this.forcePersistence = forcePersistence;
      }

      /// <summary>
      /// Both array references are passed to the new call object, which forwards them in a single
      /// CreateAnalyticsEngineInputs request.
      /// </summary>
      public override FSharpAsync<global::onvif.services.AnalyticsEngineInput[]> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, global::onvif.services.AnalyticsEngineInput[]>(this.GetAnalyticsDeviceClient.Invoke(null),
            new CreateAnalyticsEngineInputsCall(this.configuration, this.forcePersistence));
      }
    }

    /// <summary>
    /// Deletes several inputs with one client call that takes the whole token array, not one call
    /// per token.
    /// </summary>
    [Serializable]
    internal class DeleteAnalyticsEngineInputsCall : FSharpFunc<IAnalyticsDeviceAsync, FSharpAsync<Unit>>
    {
      public string[] configurationToken;

      internal DeleteAnalyticsEngineInputsCall(string[] configurationToken)
      {
        this.configurationToken = configurationToken;
      }

      public override FSharpAsync<Unit> Invoke(IAnalyticsDeviceAsync analyticsDevice)
      {
        return analyticsDevice.DeleteAnalyticsEngineInputs(configurationToken);
      }
    }

    /// <summary>
    /// The final workflow in the set; it shares the factory pattern and returns unit.
    /// </summary>
    [Serializable]
    internal class DeleteAnalyticsEngineInputsWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient;

      public string[] configurationToken;

      internal DeleteAnalyticsEngineInputsWorkflow(FSharpFunc<Unit, FSharpAsync<IAnalyticsDeviceAsync>> GetAnalyticsDeviceClient, string[] configurationToken)
      {
        this.GetAnalyticsDeviceClient = GetAnalyticsDeviceClient;
        this.configurationToken = configurationToken;
      }

      /// <summary>
      /// An empty token array still produces a bound async that resolves a client and then issues
      /// the delete call with that empty array.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        return (
            ExtraTopLevelOperators.DefaultAsyncBuilder).Bind<IAnalyticsDeviceAsync, Unit>(this.GetAnalyticsDeviceClient.Invoke(null),
            new DeleteAnalyticsEngineInputsCall(this.configurationToken));
      }
    }
  }
}
