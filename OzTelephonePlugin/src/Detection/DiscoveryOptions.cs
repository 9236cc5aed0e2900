using log4net;
using GarmeNia;
using OzTelephonePlugin.Log;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace OzTelephonePlugin.Detection
{
    /// <summary>
    /// Options to start a discovery.
    /// </summary>
    class DiscoveryOptions
    {
        /// <summary>
        /// The network address to discover.
        /// </summary>
        private IPAddress _networkAddress;
        /// <summary>
        /// The subnet mask of the network to discover.
        /// </summary>
        private IPAddress _subnetMask;
        /// <summary>
        /// The address of the network interface on this compute.
        /// </summary>
        private IPAddress _localAddress;

        private static ILog _logger;
               
        public IPAddress NetworkAddress { get { return _networkAddress; } }
        public IPAddress SubnetMask { get { return _subnetMask; } }
        public IPAddress LocalAddress { get { return _localAddress; } }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="localAddress">The address of the network interface on this compute(preferably equal to the address of this compute).</param>
        /// <param name="networkAddress">The network address space.</param>
        /// <param name="subnetMask">The subnet mask belonging to the network address space.</param>
        public DiscoveryOptions(IPAddress localAddress, IPAddress networkAddress, IPAddress subnetMask)
        {
            _networkAddress = networkAddress;
            _subnetMask = subnetMask;
            _localAddress = localAddress;
            _logger = LogManager.GetLogger("TelephoneDetectionPlugin.DiscoveryOptions");
        }

        /// <summary>
        /// Lists every IPv4 address with a mask on each interface that is up and not a loopback;
        /// returns null when enumeration fails, an empty list when nothing qualifies.
        /// </summary>
        public static List<DiscoveryOptions> GetLocalNetworks()
        {
            //Get all the network interfaces on this compute.
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            //The local networks which will be set in the return value.
            var returnValue = new List<DiscoveryOptions>();
            try
            {
                foreach (NetworkInterface networkInterface in networkInterfaces)
                {
                    if (networkInterface.Supports(NetworkInterfaceComponent.IPv4)
                        && networkInterface.OperationalStatus == OperationalStatus.Up
                        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        //Get the properties of the interface.
                        var properties = networkInterface.GetIPProperties();
                        //Get the unicast address collection for properties of the interface.
                        UnicastIPAddressInformationCollection addresses = properties.UnicastAddresses;
                        
                        //Check the addresses in the address collection.
                        foreach (UnicastIPAddressInformation address in addresses)
                        {
                            // Only IPv4 addresses with a known mask can be turned into a network
                            // to scan.
                            if (address.Address.AddressFamily == AddressFamily.InterNetwork && address.IPv4Mask != null)
                            {
                                //Calculate the network address space for the local network.
                                returnValue.Add(new DiscoveryOptions(address.Address,
                                    NetworkHelper.GetNetworkAddress(address.Address, address.IPv4Mask),
                                    address.IPv4Mask));
                            }
                        }
                    }
                }
                return returnValue;
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(_logger, LogCodes.ErrorExaminingLocalNetwork, ex.Message);
                // Callers test for null and then skip the local scan.
                return null;
            }
        }

        /// <summary>
        /// Returns the first qualifying interface address in enumeration order, or null when there
        /// is none or enumeration fails.
        /// </summary>
        public static DiscoveryOptions GetFirstEthernetNetwork()
        {
            //Get all the network interfaces on this compute.
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            try
            {
                foreach (NetworkInterface networkInterface in networkInterfaces)
                {
                    if (networkInterface.Supports(NetworkInterfaceComponent.IPv4)
                        && networkInterface.OperationalStatus == OperationalStatus.Up
                        && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        //Get the properties of the interface.
                        var properties = networkInterface.GetIPProperties();
                        //Get the unicast address collection for properties of the interface.
                        UnicastIPAddressInformationCollection addresses = properties.UnicastAddresses;

                        //Check the addresses in the address collection.
                        foreach (UnicastIPAddressInformation address in addresses)
                        {
                            if (address.Address.AddressFamily == AddressFamily.InterNetwork && address.IPv4Mask != null)
                            {
                                //Calculate the network address space for the local network.
                                return new DiscoveryOptions(address.Address,
                                    NetworkHelper.GetNetworkAddress(address.Address, address.IPv4Mask),
                                    address.IPv4Mask);
                            }
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                ILogEx.LogWithCode(_logger, LogCodes.ErrorExaminingLocalNetwork, ex.Message);
            }
            //If no network is found, return null.
            return null;
        }
    }
}
