/*
 * Hosts the watchdog as a Windows service. It starts the shared watchdog and opens its WCF control
 * endpoint on start, and tears both down on stop. After the machine resumes, it re-registers the
 * endpoint and resets the watchdog. ServiceBase calls OnStart and OnStop, while StartService and
 * StopService are public and can also be called directly.
 */
using System;
using System.ServiceProcess;
using CyvaTec.Log;
using System.ServiceModel;
using ElriRio;
using CyvaTec.Settings;

namespace CyvaTec {
  class WindowsService : ServiceBase {
    
    ServiceHost serviceHost;    
    WatchdogService watchdogService;

    public WindowsService() {
      Log("initializing..");
      // Required for ServiceBase to call OnPowerEvent at all.
      CanHandlePowerEvent = true;

      watchdogService = WatchdogService.Instance;
      Log("initialized");
    }

    public void StartService() {
      Log("starting..");
      // The watchdog starts before the endpoint, so it runs even if RegisterWCFService fails,
      // since that method only logs its errors.
      watchdogService.StartService();
      RegisterWCFService();
      Log("started");
    }

    public void StopService() {
      Log("stopping...");
      watchdogService.StopService();
      StopWCFService();

      Log("stopped");
    }

    protected override void OnStart(string[] args) {
      StartService();

      base.OnStart(args);
    }

    protected override void OnStop() {
      StopService();

      base.OnStop();
    }

    protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus) {
      Log("power status changed to: " + powerStatus);
      // On any of the three resume statuses, the endpoint is rebuilt, the watchdog is reset from
      // current settings and true is returned. Other statuses go to the base handling.
      if(powerStatus == PowerBroadcastStatus.ResumeAutomatic || powerStatus == PowerBroadcastStatus.ResumeSuspend || powerStatus == PowerBroadcastStatus.ResumeCritical) {
        RegisterWCFService();
        watchdogService.ResetService();
        return true;
      }
      return base.OnPowerEvent(powerStatus);
    }

    /// <summary>
    /// Any existing host is aborted first, so calling this again replaces the endpoint.
    /// </summary>
    void RegisterWCFService() {
      try {
        StopWCFService();
        Log("starting wcf service..");
        // One size limits the buffer, message, array and string lengths, and a pool size of 0
        // turns off buffer pooling.
        var maxBufferSize = 5000000;
        var netTcpBinding = new NetTcpBinding {
          OpenTimeout = TimeSpan.FromMinutes(1),
          ReceiveTimeout = TimeSpan.FromMinutes(1),
          MaxBufferSize = maxBufferSize,
          MaxReceivedMessageSize = maxBufferSize,
          ReaderQuotas = {
            MaxArrayLength = maxBufferSize,
            MaxStringContentLength = maxBufferSize
          },
          MaxBufferPoolSize = 0
        };
        serviceHost = new ServiceHost(typeof(WatchdogWCFService), new Uri("net.tcp://localhost:32105"));
        serviceHost.AddServiceEndpoint(typeof(IWatchdogService), netTcpBinding, typeof(IWatchdogService).FullName);
        // Finds the behavior from the class's ServiceBehavior attribute, and turning on
        // IncludeExceptionDetailInFaults sends server exception details to clients in faults.
        var serviceBehaviour = serviceHost.Description.Behaviors.Find<ServiceBehaviorAttribute>();
        serviceBehaviour.IncludeExceptionDetailInFaults = true;
        serviceHost.Open();

        Log("wcf service started");
      } catch(Exception ex) {
        Log(ex.Message);
      }
    }

    /// <summary>
    /// Abort closes the host at once without waiting for open sessions, and its errors are only
    /// logged.
    /// </summary>
    void StopWCFService() {
      if(serviceHost != null) {
        try {
          Log("stopping wcf service..");
          serviceHost.Abort();
        } catch(Exception ex) {
          Log(ex.Message);
        }
        Log("wcf service stopped");        
      }
    }

    void Log(string message) {
      Logger.Instance.LogFormat("{0} - {1}.", "Watchdog Service ", message);
    }
  }
}
