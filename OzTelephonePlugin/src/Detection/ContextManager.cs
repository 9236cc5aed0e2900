/*
 * Runs one discovery pass. Discover builds a Context for every candidate address, taken from the
 * up IPv4 interfaces and, when one is given, from a target range, and starts them only after all
 * are built. Each context reports once through ContextFinished, which removes and disposes it,
 * resolves the replying address to a MAC and raises OneContextFinished with a PhoneConfig when
 * that MAC is usable. When the pending list empties, DiscoveryFinished is raised once.
 * _contextList is both the set of pending contexts and the lock that guards it; Dispose releases
 * what is left and sets it to null.
 */
using log4net;
using VeltaBex.Config.PBX;
using VeltaBex.Config.Telephones;
using GarmeNia;
using GarmeNia.ServiceLocator;
using OzTelephonePlugin.Log;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OzTelephonePlugin.Detection
{
    public class ContextManager : IDisposable
    {
        public event EventHandler DiscoveryFinished;
        public event EventHandler<PhoneConfig> OneContextFinished;

        private List<Context> _contextList;

        private ILog _logger;

        /// <summary>
        /// Ensures DiscoveryFinished is raised at most once; it is read and set only under the list
        /// lock.
        /// </summary>
        private bool _finished;

        bool _localNetwork;
        bool _targetNetwork;

        string _targetNetworkAddress;
        string _targetSubnet;


        /// <summary>
        /// The target range is probed only when targetNetwork is true and both strings are
        /// non-empty.
        /// </summary>
        public ContextManager(bool localNetwork, bool targetNetwork, string targetNetworkAddress, string targetSubnet)
        {
            _contextList = new List<Context>();
            _logger = LogManager.GetLogger("TelefonDetectionPlugin.ContextManager");
            _finished = false;

            _localNetwork = localNetwork;
            _targetNetwork = targetNetwork;
            _targetNetworkAddress = targetNetworkAddress;
            _targetSubnet = targetSubnet;

            ILogEx.LogWithCode(_logger, LogCodes.DebugContextManagerCreated);
        }

        /// <summary>
        /// All contexts are created before any is started, so the list can empty only after every
        /// probe has reported, even when a Start reports synchronously.
        /// </summary>
        public void Discover()
        {
            if (_localNetwork)
            {
                //Get the network options.
                var networkOps = DiscoveryOptions.GetLocalNetworks();
                if (networkOps != null)
                {
                    foreach (var item in networkOps)
                    {
                        ILogEx.LogWithCode(_logger, LogCodes.DebugLocalNetworkFound, item.NetworkAddress, item.SubnetMask);
                        // A failure for one interface is logged and the loop moves on to the next
                        // interface.
                        try
                        {
                            //Create all the IP adresses in that network.
                            var addresses = NetworkHelper.GetAllIPv4Addresses(
                                item.NetworkAddress, item.SubnetMask);
                            //Create a context for each IP adress.
                            foreach (var address in addresses)
                            {
                                // local address == remote address -> skip
                                if (!object.Equals(item.LocalAddress, address))
                                {
                                    var ctx = new Context(item.LocalAddress.ToString(), address.ToString());
                                    ctx.ContextFinished += ContextFinished;
                                    _contextList.Add(ctx);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ILogEx.LogWithCode(_logger, LogCodes.ErrorCreatingDiscoverycontexts, ex.Message);
                        }
                    }
                }
            }

            if (_targetNetwork && !string.IsNullOrEmpty(_targetNetworkAddress) && !string.IsNullOrEmpty(_targetSubnet))
            {
                // Probes of the target range are sent from the first up IPv4 interface's address;
                // if there is none, the range is skipped.
                DiscoveryOptions options = DiscoveryOptions.GetFirstEthernetNetwork();
                if (options!=null)
                {
                    ILogEx.LogWithCode(_logger, LogCodes.DebugTargetNetWillAddressed, _targetNetworkAddress, _targetSubnet, options.LocalAddress);

                    try
                    {
                        //Create all the IP adresses in that network.
                        var addresses = NetworkHelper.GetAllIPv4Addresses(
                            System.Net.IPAddress.Parse(_targetNetworkAddress), System.Net.IPAddress.Parse(_targetSubnet));
                        //Create a context for each IP adress.
                        foreach (var address in addresses)
                        {
                            var ctx = new Context(options.LocalAddress.ToString(), address.ToString());
                            ctx.ContextFinished += ContextFinished;
                            _contextList.Add(ctx);
                        }
                    }
                    catch (Exception ex)
                    {
                        ILogEx.LogWithCode(_logger, LogCodes.ErrorCreatingDiscoverycontexts, ex.Message);
                    }
                }                
            }

            ILogEx.LogWithCode(_logger, LogCodes.DebugStartingContext);
            lock (_contextList)
            {
                // With no candidates no context would ever report, so the pass ends here.
                if (_contextList.Count == 0 && !_finished)
                {
                    _finished = true;
                    OnDiscoveryFinished(EventArgs.Empty);
                    return;
                }
            }
            //Start all contexts.
            foreach (var item in _contextList.ToList())
            {                
                lock (_contextList)
                {
                    item.Start();
                }
            }

            ILogEx.LogWithCode(_logger, LogCodes.DebugContextStarted);
        }

        /// <summary>
        /// Called once per context, on whichever thread finished it. A null IpAddress means no
        /// reply, a failure or an excluded device, so the context is only removed and disposed.
        /// </summary>
        private void ContextFinished(object sender, EventArgs e)
        {
            try
            {
                ContextResult result = (ContextResult)e;

                Context context = (Context)sender;
                PhoneConfig config = null;
                                
                if (result!=null && result.IpAddress == null)
                {
                    if (_contextList != null)
                    {
                        lock (_contextList)
                        {
                            _contextList.Remove(context);
                        }
                    }
                    DisposeContext(context);
                }
                else
                {
                    // A null or all-ones MAC means no PhoneConfig is built, but the context is
                    // still removed.
                    var mac = MacResolver.Resolve(result.IpAddress);
                    if (mac != null && !mac.Equals("ff-ff-ff-ff-ff-ff")) // "ff-ff-ff-ff-ff-ff" invalid mac addres
                    {
                        config = new PhoneConfig(
                        result.IpAddress, mac, result.Port,
                        result.UserAgent, ModelResolver.Resolve(result.UserAgent, mac))
                        {
                            LastSeen = DateTime.Now
                        };
                    }

                    if (_contextList != null)
                    {
                        lock (_contextList)
                        {
                            _contextList.Remove(context);
                        }
                    }
                    DisposeContext(context);
                }
                                
                // Raised before the completion check, so the last found phone is reported before
                // DiscoveryFinished.
                if (config != null)
                {
                    OnOneContextFinished(config);
                }

                if (_contextList != null)
                {
                    lock (_contextList)
                    {
                        // context list is empty
                        if (_contextList != null && _contextList.Count == 0 && !_finished)
                        {
                            _finished = true;
                            OnDiscoveryFinished(EventArgs.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(_logger, LogCodes.ErrorParsingInformation, ex.Message);
            }
        }

        /// <summary>
        /// Unsubscribing before Dispose stops any late result from this context from reaching
        /// ContextFinished.
        /// </summary>
        private void DisposeContext(Context context)
        {
            try
            {
                context.ContextFinished -= ContextFinished;
                context.Dispose();
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(_logger, LogCodes.ErrorDisposureContext, ex.Message);
            }
        }

        private void OnDiscoveryFinished(EventArgs e)
        {
            var handler = DiscoveryFinished;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnOneContextFinished(PhoneConfig e)
        {
            var handler = OneContextFinished;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Disposes every context still pending and nulls the list, which the callbacks test before
        /// they touch it.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_contextList != null)
                {
                    lock (_contextList)
                    {
                        for (int i = 0; i < _contextList.Count; ++i)
                        {
                            DisposeContext(_contextList[i]);
                        }
                        _contextList = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(_logger, LogCodes.ErrorDisposureContext, ex.Message);
            }
        }
    }
}
