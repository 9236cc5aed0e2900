/*
 * Serves one connected client over a duplex WCF contract, mostly by delegating straight to the
 * shared WatchdogService and logger. Each instance captures the caller's callback channel when
 * constructed, forwards every new log entry to it and sends Pong every ten seconds. The first
 * callback that throws unsubscribes from the logger, disposes the timer and aborts the channel.
 */
using System;
using System.Collections.Generic;
using ElriRio;
using System.ServiceModel;
using CyvaTec.Log;
using System.Timers;
using ElriRio.Util;
using ElriRio.Log;

namespace CyvaTec {
  [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
  class WatchdogWCFService : IWatchdogService {

    WatchdogService watchdogService;
    IClientCallback clientCallback;
    Timer timer;
    Logger logger;

    WatchdogWCFService() {
      logger = Logger.Instance;
      timer = new Timer(10 * 1000); //10 seconds
      // Must run inside an operation context, because the callback channel is taken from
      // OperationContext.Current.
      clientCallback = OperationContext.Current.GetCallbackChannel<IClientCallback>();
      watchdogService = WatchdogService.Instance;

      logger.LogReceived += logger_LogReceived;
      timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
      timer.Start();
    }

    void logger_LogReceived(object sender, LogEntry e) {
      CloseIfExceptionThrown(() => {
        clientCallback.OnLogReceived(e);
      });
    }

    public bool IsStarted() {
      return watchdogService.IsStarted();
    }

    public void CreateLog(string path) {
      logger.CreateLog(path);
    }

    public void Configure(WatchdogConfig config) {
      watchdogService.Configure(config);
    }

    public WatchdogConfig GetConfig() {
      return watchdogService.GetConfig();
    }

    public void Start() {
      watchdogService.Start();
    }

    public void Stop() {
      watchdogService.Stop();
    }

    public List<LogEntry> GetLastLogEntries() {
      return Logger.Instance.GetLastLogEntries();
    }

    /// <summary>
    /// Does nothing, so a successful call only shows the client that the channel answers.
    /// </summary>
    public void Ping() {
    }

    void timer_Elapsed(object sender, ElapsedEventArgs e) {
      CloseIfExceptionThrown(() => {
        clientCallback.Pong();
      });
    }

    /// <summary>
    /// Any exception from a callback is treated as a lost client and closes the connection instead
    /// of propagating to the logger or timer thread.
    /// </summary>
    void CloseIfExceptionThrown(Action action) {
      try {
        action.Invoke();
      } catch {
        CloseConnection();
      }
    }

    /// <summary>
    /// Unsubscribing happens outside the try, so log forwarding stops even if disposing or aborting
    /// throws.
    /// </summary>
    void CloseConnection() {
      logger.LogReceived -= logger_LogReceived;
      try {
        timer.Dispose();
        OperationContext.Current.Channel.Abort();
      } catch { 
      }
    }
  }
}
