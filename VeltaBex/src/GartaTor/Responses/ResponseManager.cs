/*
 * Holds a fixed table that pairs response codes with message templates and command categories, and
 * answers lookups against it. The constructor fills the table, and only the constructor adds
 * entries. GetInstance hands out one shared manager, created on the first call. GetResponses
 * filters the table by a caller's list of codes, and GetMessage fills one code's template with
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using GarmeNia;
using GarmeNia.Concurrent;

namespace VeltaBex.GartaTor.Responses
{
    internal class ResponseManager
    {
        /// <summary>
        /// Shared instance; it stays null until GetInstance first runs.
        /// </summary>
        static ResponseManager _instance = null;
        /// <summary>
        /// Entries are looked up by code with a first-match search, so if a code were added twice,
        /// only its earlier entry would ever be used.
        /// </summary>
        ConcurrentList<ResponseInfo> infos = new ConcurrentList<ResponseInfo>();

        /// <summary>
        /// The constructor is public, so each directly built manager gets its own copy of the
        /// table, apart from the shared one. Templates use numbered placeholders that GetMessage
        /// fills in order.
        /// </summary>
        public ResponseManager()
        {
            infos.Add(new ResponseInfo(ResponseCodes.Ok, "Command successfully executed", CommandCategory.Misc));
            // Going by the template text, argument 0 is the parameter name and argument 1 is the
            // command name.
            infos.Add(new ResponseInfo(ResponseCodes.InvalidParameter, "Missing or invalid parameter '{0}' for command '{1}'", CommandCategory.Misc));
            infos.Add(new ResponseInfo(ResponseCodes.NotImplementedCommand, "Not implemented command: '{0}'", CommandCategory.Misc));
            infos.Add(new ResponseInfo(ResponseCodes.InappropriateCommand, "Command '{0}' cannot be used here", CommandCategory.Misc));
            infos.Add(new ResponseInfo(ResponseCodes.ParseError, "Error occured during parsing message: '{0}'", CommandCategory.Misc));
            infos.Add(new ResponseInfo(ResponseCodes.AuthRequired, "Authentication required", CommandCategory.Misc));
            infos.Add(new ResponseInfo(ResponseCodes.AuthFailed, "Authentication failed, bad username or password", CommandCategory.Misc));
            infos.Add(new ResponseInfo(ResponseCodes.ForbiddenUser, "User is not allowed to use API in ACL", CommandCategory.Misc));
            infos.Add(new ResponseInfo(ResponseCodes.ForbiddenAddress, "Use API from this address is forbidden", CommandCategory.Misc));

            infos.Add(new ResponseInfo(ResponseCodes.CallConnectFailed, "Call connect to '{0}' failed with result state '{1}'", CommandCategory.ApiExtension));
            infos.Add(new ResponseInfo(ResponseCodes.ApiExtensionUnavailable, "API extension '{0}' unavailable, please check configuration or permissions", CommandCategory.ApiExtension));
            infos.Add(new ResponseInfo(ResponseCodes.SmsDestinationNotFound, "Destination of the SMS is not found", CommandCategory.ApiExtension));
            infos.Add(new ResponseInfo(ResponseCodes.EmailDestinationNotFound, "Destination of the Email is not found", CommandCategory.ApiExtension));
            infos.Add(new ResponseInfo(ResponseCodes.MessageQueueFull, "Message queue Full. Message not accepted.", CommandCategory.ApiExtension));
            infos.Add(new ResponseInfo(ResponseCodes.MessageThrottled, "Message throttled (message sending speed exceeded the allowed limit). Message not accepted.", CommandCategory.ApiExtension));
            infos.Add(new ResponseInfo(ResponseCodes.MessageQueueError, "Unknown error occured while enqueing. Message not accepted", CommandCategory.ApiExtension));


            infos.Add(new ResponseInfo(ResponseCodes.CallNotFound, "Call not found with ID '{0}'", CommandCategory.ThirdPartyCallControl));
            infos.Add(new ResponseInfo(ResponseCodes.InvalidCallState, "{0} command cannot be used if the call is not established.", CommandCategory.ThirdPartyCallControl));

            infos.Add(new ResponseInfo(ResponseCodes.ConfigNotFound, "Configuration for type '{0}' not found", CommandCategory.SystemConfiguration));
            infos.Add(new ResponseInfo(ResponseCodes.InvalidConfig, "Invalid configuration for type {0}", CommandCategory.SystemConfiguration));
            infos.Add(new ResponseInfo(ResponseCodes.ConfigAlreadyExists, "Extension configuration already exists", CommandCategory.SystemConfiguration));

            infos.Add(new ResponseInfo(ResponseCodes.CallSetupFailed, "Could not setup call.", CommandCategory.ThirdPartyCallControl));
        }


        /// <summary>
        /// Builds the manager on the first call and returns that same object on every later call.
        /// </summary>
        public static ResponseManager GetInstance()
        {
            if (_instance == null)
                _instance = new ResponseManager();
            return _instance;
        }

        public List<ResponseInfo> GetResponses(List<ResponseCodes> codes)
        {
            // Misc entries pass regardless of the list, so the nine general responses, such as
            // authentication and parse errors, appear in every result. For example, a list holding
            // only CallNotFound yields those nine plus the CallNotFound entry.
            return infos.Where(r => r.Category == CommandCategory.Misc || codes.Contains(r.Code)).ToList();
        }

        public string GetMessage(ResponseCodes code, object[] infoArgs)
        {
            // An unknown code gives an empty string rather than an exception.
            ResponseInfo info = infos.FirstOrDefault(i => i.Code == code);
            if (info == null)
            {
                return "";
            }
            try
            {
                // string.Format throws when a template refers to an index the arguments lack, for
                // example InvalidParameter given one argument. The catch then returns the raw
                // template with its placeholders still in it. Extra arguments are ignored.
                return string.Format(info.Message, infoArgs);
            }
            catch (Exception)
            {
                return info.Message; //just in case of wrong format string
            }
        }

    }
}
