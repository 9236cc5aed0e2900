using System;
using System.Collections.Generic;
using System.Linq;
using Ozeki.VoIP.PBX;
using VelneZa.Info.Extension;
using VeltaBex.CountryCode;
using GarmeNia.ServiceLocator;

namespace VelneZa.JsEngine.Classes
{
    class CountryCodeJsClass : JsClass
    {
        public CountryCodeJsClass()
            : base("countryCodeService")
        {
            Functions.Add("getCountryCodeByPhoneNumber", new Func<string, CountryCode>(GetCountryCodeByPhoneNumber));
        }

        private CountryCode GetCountryCodeByPhoneNumber(string phoneNumber)
        {
            return ServiceLocator.GetService<ICountryCodeService>().GetCountryCodeByPhoneNumber(phoneNumber);
        }
    }

    class ExtensionJsClass : JsClass
    {
        public ExtensionJsClass()
            : base("extensionInfoService")
        {
            Functions.Add("getExtensions", new Func<List<ExtensionInfo>>(GetExtensions));
            Functions.Add("getExtensionById", new Func<string, ExtensionInfo>(GetExtensionById));
        }

        private List<ExtensionInfo> GetExtensions()
        {
            return ServiceLocator.GetService<VeltaBex.GUI.Extension.IExtensionProviderManager>().GetExtensionInfos().Select(info => new ExtensionInfo(info)).ToList();
        }

        private ExtensionInfo GetExtensionById(string id)
        {
            var info = ServiceLocator.GetService<VeltaBex.GUI.Extension.IExtensionProviderManager>().GetExtensionInfo(id);
            return info == null ? null : new ExtensionInfo(info);
        }
    }

    class AddressbookJsClass : JsClass
    {
        public AddressbookJsClass()
            : base("addressbookInfoService")
        {
        }
    }

    /// <summary>The GUI form declares routeInfo with empty values; a run gets a RouteInfoJsModel instead.</summary>
    class RouteInfoJsClass : JsClass
    {
        public RouteInfoJsClass()
            : base("RouteInfo")
        {
            Properties.Add("CallerId", string.Empty);
            Properties.Add("DialedNumber", string.Empty);
            Properties.Add("CallState", string.Empty);
        }
    }

    class ConsoleJsClass : JsClass
    {
        public ConsoleJsClass()
            : base("Console")
        {
            Entries = new List<string>();
            Functions.Add("log", new Action<object>(Log));
        }

        public List<string> Entries { get; private set; }

        private void Log(object message)
        {
            Entries.Add(message == null ? "null" : message.ToString());
        }
    }

    class DestinationJsClass : JsClass
    {
        public DestinationJsClass()
            : base("Destination")
        {
            ConstructorProperties.AddRange(new[] { "CallerID", "OriginalDialedNumber", "DialedNumber", "RingTime" });
            Properties.Add("DisconnectCall", "false");
        }
    }

    public class RouteInfoJsModel
    {
        public RouteInfoJsModel(RouteInfo routeInfo)
            : this(routeInfo.DialInfo.CallerID, routeInfo.DialInfo.Dialed, routeInfo.State.ToString())
        {
        }

        public RouteInfoJsModel(string callerId, string dialedNumber, string callState)
        {
            CallerId = callerId;
            DialedNumber = dialedNumber;
            CallState = callState;
        }

        public string CallerId { get; private set; }
        public string DialedNumber { get; private set; }
        public string CallState { get; private set; }
    }

    public class DestinationJsModel
    {
        public string CallerID { get; set; }
        public string OriginalDialedNumber { get; set; }
        public string DialedNumber { get; set; }
        public int RingTime { get; set; }
        public bool DisconnectCall { get; set; }

        public override string ToString()
        {
            return DisconnectCall ? "Disconnect call" : string.Format("Route to {0} (caller ID: {1}, ring time: {2} s)", DialedNumber, CallerID, RingTime);
        }
    }
}
