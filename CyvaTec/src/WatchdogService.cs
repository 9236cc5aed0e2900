/*
 * Keeps a monitored Windows service under watch through one shared instance. That instance builds
 * a watchdog from the enabled conditions in the stored configuration and restarts the service
 * through the controller when the watchdog raises an alert. The persisted Started flag is the
 * switch: Start sets it, Stop clears it, and StartService calls Start only when the flag is
 * already set. After an alert the instance enters a restart state, and once the controller reports
 * Running again, a one-shot timer calls StartService to rebuild the watchdog. An LCD display
 * updater is recreated on each Start and stopped on every stop path.
 */
using System;
using System.Linq;
using System.Text;
using ElriRio;
using CyvaTec.Settings;
using CyvaTec.Dog;
using CyvaTec.Log;
using ElriRio.Util;
using System.Timers;

namespace CyvaTec {
  class WatchdogService {

    public const string processName = "RenlaLioService";

    static WatchdogService instance = new WatchdogService();

    SettingsRepository settingsRepository;
    Watchdog watchdog;
    OzServiceController serviceController;
    bool isInRestartState;
    Timer timer;
    LcdDisplayUpdater lcdDisplayUpdater;
    string serviceName = "Ozeki Phone System XE";

    /// <summary>
    /// Runs once for the static instance field, so every caller shares this controller and its
    /// status subscription.
    /// </summary>
    public WatchdogService() {
      this.settingsRepository = SettingsRepository.Instance;
      this.serviceController = new OzServiceController(serviceName, processName);
      this.serviceController.StatusChanged += serviceController_StatusChanged;
      serviceController.Init();
    }

    /// <summary>
    /// Every status change is logged, but only a Running report that follows an alert clears
    /// isInRestartState and schedules the delayed StartService.
    /// </summary>
    void serviceController_StatusChanged(object sender, System.ServiceProcess.ServiceControllerStatus e) {
      Log(string.Format("{0} status is: {1}", serviceName, e));
      if(isInRestartState && e == System.ServiceProcess.ServiceControllerStatus.Running) {
        isInRestartState = false; 
        Log("service restarted"); 
        // 2 * 60 * 1000 = 120000 ms, so the watchdog resumes two minutes after the service is
        // back, and AutoReset false makes the timer fire once.
        int timeInMs = 2 * 60 * 1000;
        timer = new Timer(timeInMs);
        timer.Elapsed += (object s1, ElapsedEventArgs e1) => {
          StartService();
        };
        timer.AutoReset = false;
        timer.Start();
      }
    }

    /// <summary>
    /// Respects the persisted Started flag instead of forcing the watchdog on, unlike Start, which
    /// sets the flag itself.
    /// </summary>
    public void StartService() {
      if(settingsRepository.Get().Started) {
        Log("watchdog is enabled");
        Start();
      } else {
        Log("watchdog is not enabled");
      }
    }

    public void StopService() {
      DisposeWatchdog();
      DisposeDisplayUpdater();
    }

    /// <summary>
    /// StopService leaves the Started flag untouched, so this rebuilds the watchdog from current
    /// settings only if it was enabled.
    /// </summary>
    public void ResetService() {
      StopService();
      StartService();
    }

    public bool IsStarted() {
      return settingsRepository.Get().Started;
    }

    /// <summary>
    /// wasStarted is read before Set because the incoming config carries its own Started value.
    /// Stop then clears the flag, and Start sets it again only if the watchdog was running before,
    /// so the previous on/off state wins over config.Started.
    /// </summary>
    public void Configure(WatchdogConfig config) {
      bool wasStarted = IsStarted();
      settingsRepository.Set(config);

      Stop();
      if(wasStarted) {
        Start();
      } else {
        LogConfig("configuration changed to:");
      }
    }

    public WatchdogConfig GetConfig() {
      return settingsRepository.Get();
    }

    /// <summary>
    /// If the monitored service is not installed, the flag is cleared and nothing is built.
    /// Otherwise the flag is set before InitWatchdog reads the config.
    /// </summary>
    public void Start() {
      if(!serviceController.IsInstalled()) {
        SetupWatchdogState(false);
        Log(string.Format("{0} is not installed into your computer", serviceName));
        return;
      } 
      LogConfig("Watchdog started with the following configuration:");

      SetupWatchdogState(true);
      InitWatchdog();   

      var config = settingsRepository.Get();

      DisposeDisplayUpdater();
      // A new updater is created from the port and HTTP API address even when LcdEnabled is false,
      // but it is started only when LcdEnabled is true.
      lcdDisplayUpdater = new LcdDisplayUpdater(config.SelectedPort, config.HttpApiAddress);
      if(config.LcdEnabled) {
        lcdDisplayUpdater.Start();
      }
    }

    /// <summary>
    /// The restart state is set before Restart, so the Running status reported afterwards triggers
    /// the delayed StartService.
    /// </summary>
    void watchdog_Alert(object sender, string e) {
      Log(string.Format("WARNING {0} will be restarted for the following reason: {1}", serviceName, e));
      isInRestartState = true;
      serviceController.Restart();
    }

    /// <summary>
    /// Reads, modifies and writes back the stored config, so only Started changes and every other
    /// setting is kept.
    /// </summary>
    void SetupWatchdogState(bool started) {
      var serviceConfig = settingsRepository.Get();
      serviceConfig.Started = started;
      settingsRepository.Set(serviceConfig);
    }

    /// <summary>
    /// Unlike StopService, this also clears the persisted flag, so later StartService calls stay
    /// idle until Start is called.
    /// </summary>
    public void Stop() {
      DisposeWatchdog();
      SetupWatchdogState(false);
      DisposeDisplayUpdater();

      Log("watchdog stopped");
    }

    public static WatchdogService Instance { 
      get {
        return instance;
      }
    }

    /// <summary>
    /// Builds one multi-line log entry: each check gets an on/off line, plus a line with its limits
    /// when enabled, with a blank line between checks.
    /// </summary>
    void LogConfig(string firstMessage) {
      var config = settingsRepository.Get();
      var sb = new StringBuilder();
      sb.Append(firstMessage);
      sb.AppendLine();
      sb.AppendFormat("Memory checking: {0}.", BoolFormatter.Format(config.EnableMemoryChecking));
      sb.AppendLine();
      if(config.EnableMemoryChecking) {
        sb.AppendFormat("Ozeki Phone System XE will be restarted if the memory usage of service is higher than {0} MB.", config.MaxMemoryInMB);
        sb.AppendLine();
      }      
      sb.AppendLine();
      sb.AppendFormat("CPU checking: {0}.", BoolFormatter.Format(config.EnableCPUChecking));
      sb.AppendLine();
      if(config.EnableCPUChecking) {
        sb.AppendFormat("Ozeki Phone System XE will be restarted if the CPU usage of service is higher than {0}% for {1} minutes.", config.MaxCPUUsage, config.MaxCPUUsageWaitTimeInMinutes);
        sb.AppendLine();
      }
      sb.AppendLine();
      sb.AppendFormat("Scheduled restart: {0}.", BoolFormatter.Format(config.EnableScheduledRestart));
      sb.AppendLine();
      if(config.EnableScheduledRestart) {
        // {0:0#} pads to two digits, so hour 3 and minute 5 print as 03:05.
        sb.AppendFormat("Ozeki Phone System XE will be restarted every day at the following time: {0:0#}:{1:0#}.", config.ScheduledRestartHour, config.ScheduledRestartMinute);
        sb.AppendLine();
      }
      sb.AppendLine();
      sb.AppendFormat("Automatic restart: {0}.", BoolFormatter.Format(config.EnableAutomaticRestart));
      sb.AppendLine();
      if(config.EnableAutomaticRestart) {
        sb.AppendFormat("Ozeki Phone System XE will be started automatically if not running.");
        sb.AppendLine();
      }

      Logger.Instance.LogFormat("Watchdog - {0}", sb.ToString());
    }

    /// <summary>
    /// Errors from Dispose are swallowed so stopping always continues, and the field is cleared
    /// only after Dispose returns.
    /// </summary>
    void DisposeWatchdog() {
      try {
        if(watchdog != null) {
          watchdog.Dispose();
          watchdog = null;
        }
      } catch {
      }
    }

    /// <summary>
    /// Only stops the updater, and the field keeps the stopped instance until Start replaces it.
    /// </summary>
    void DisposeDisplayUpdater() {
      if(lcdDisplayUpdater != null) {
        lcdDisplayUpdater.Stop();
      }
    }

    /// <summary>
    /// Any previous watchdog is discarded, and a condition is added for each check enabled in the
    /// current config. With none enabled, a watchdog is still created and started with no
    /// conditions. Alert is hooked before Start.
    /// </summary>
    void InitWatchdog() {
      DisposeWatchdog();

      watchdog = new Watchdog();

      var config = settingsRepository.Get();
      if(config.EnableMemoryChecking) {
        watchdog.AddCondition(new MemoryUsageCondition(processName, config.MaxMemoryInMB));
      }
      if(config.EnableCPUChecking) {
        watchdog.AddCondition(new ProcessorUsageCondition(processName, config.MaxCPUUsage, config.MaxCPUUsageWaitTimeInMinutes));
      }
      if(config.EnableAutomaticRestart) {
        watchdog.AddCondition(new AutomaticRestartCondition(serviceName));
      }
      if(config.EnableScheduledRestart) {
        watchdog.AddCondition(new ScheduledCondition(config.ScheduledRestartHour, config.ScheduledRestartMinute));
      }
      watchdog.Alert += watchdog_Alert;
      watchdog.Start();
      
    }

    void Log(string message) {
      Logger.Instance.LogFormat("{0} - {1}.", "Watchdog", message);
    }
  }
}
