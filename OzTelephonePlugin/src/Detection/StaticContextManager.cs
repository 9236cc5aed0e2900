/*
 * Holds a single process-wide discovery runner. Its constructor gets the telephone and PBX config
 * stores from the service locator and starts a timer that requests a local-network discovery every
 * 120 seconds. StartDiscover runs a ContextManager on a task only when detection is enabled and no
 * pass is running. Each found phone is merged into the telephone store, and DiscoveryFinished
 * disposes the manager so the next request can start. _lockObj serialises starting and stopping.
 */
using log4net;
using VeltaBex.Config.PBX;
using VeltaBex.Config.Telephones;
using GarmeNia;
using GarmeNia.ServiceLocator;
using OzTelephonePlugin.Log;
using System;
using System.Timers;

namespace OzTelephonePlugin.Detection
{
    internal class StaticContextManager
    {
        private static readonly StaticContextManager _instance = new StaticContextManager();
        public static StaticContextManager Instance { get { return _instance; } }

        /// <summary>
        /// False while a pass is running; set back to true when the pass stops or fails to start.
        /// </summary>
        public bool IsCompleted { get; private set; }

        private ContextManager _contextManager;
        private Timer _discoveryTimer;

        private ITelephoneConfigStore _configStore;
        private IPBXConfigStore _pbxConfigStore;
        private ILog _logger;

        private object _lockObj;

        private StaticContextManager()
        {
            _lockObj = new object();
            _logger = log4net.LogManager.GetLogger("TelefonDetectionPlugin.StaticContextManager");
            _configStore = ServiceLocator.GetService<ITelephoneConfigStore>();
            _pbxConfigStore = ServiceLocator.GetService<IPBXConfigStore>();

            // Ticks request local-network passes only; a tick during a running pass returns
            // without effect.
            _discoveryTimer = new Timer(120000);
            _discoveryTimer.Elapsed += (sender, args) =>
                {
                    this.StartDiscover(true, false, null, null);
                };
            _discoveryTimer.Start();

            this.IsCompleted = true;
        }

        /// <summary>
        /// Returns silently when detection is off in the PBX settings or a pass is running;
        /// otherwise the start happens on a task, under the same lock.
        /// </summary>
        public void StartDiscover(bool localNetwork, bool targetNetwork, string networkAddress, string subnet)
        {
            // check for settings
            lock (_lockObj)
            {
                if (!_pbxConfigStore.Settings.TelephoneDetection)
                {
                    return;
                }
                if (_contextManager != null)
                {
                    return;
                }
                if (!this.IsCompleted)
                {
                    return;
                }
            }

            System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    lock (_lockObj)
                    {
                        try
                        {
                            this.IsCompleted = false;

                            _contextManager = new ContextManager(localNetwork, targetNetwork, networkAddress, subnet);
                            _contextManager.OneContextFinished += OneContextFinished;
                            _contextManager.DiscoveryFinished += DiscoveryFinished;
                            // With no candidates, Discover raises DiscoveryFinished on this
                            // thread; because the lock is re-entrant, StopDiscover clears the
                            // manager before Discover returns.
                            _contextManager.Discover();

                            ILogEx.LogWithCode(_logger, LogCodes.DebugTelephoneDiscoveryStated);                           
                        }
                        catch (Exception ex)
                        {
                            // Resets the runner so a later request can start a new pass.
                            ILogEx.LogWithCode(_logger, LogCodes.ErrorStartingdiscovery, ex);
                            this.IsCompleted = true;
                            if (_contextManager != null)
                            {
                                _contextManager.Dispose();
                            }
                            _contextManager = null;
                        }
                    }
                });
        }

        /// <summary>
        /// A known phone gets its LastSeen refreshed, and a new location when its IP or port
        /// changed; that location takes the MAC from the found phone. An unknown ID is added as
        /// found.
        /// </summary>
        private void OneContextFinished(object sender, PhoneConfig e)
        {
            PhoneConfig config = _configStore.Get(e.ID);

            if (config!=null)
            {
                config.LastSeen = DateTime.Now;
                if (config.Location.IPAddress != e.Location.IPAddress || config.Location.Port != e.Location.Port)
                {
                    config.Location = new PhoneLocationInfo(
                            e.Location.IPAddress, e.Location.MacAddress, e.Location.Port);
                }
                _configStore.Modify(config);
            }
            else
            {
                _configStore.Add(e);
            }
        }

        private void DiscoveryFinished(object sender, EventArgs e)
        {
            StopDiscover();
        }

        /// <summary>
        /// Does nothing if no pass is running; otherwise marks the run completed, then disposes and
        /// clears the manager.
        /// </summary>
        private void StopDiscover()
        {
            lock (_lockObj)
            {
                if (_contextManager == null)
                {
                    return;
                }

                try
                {
                    this.IsCompleted = true;
                    _contextManager.Dispose();
                    _contextManager = null;
                }
                catch (Exception ex)
                {
                    ILogEx.LogWithCode(_logger, LogCodes.ErrorStoppingDiscovery, ex.Message);
                }
            }

            ILogEx.LogWithCode(_logger, LogCodes.DebugTelephoneDiscoveryStopped);
        }
    }
}
