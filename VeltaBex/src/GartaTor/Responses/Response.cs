/*
 * Defines the API response types, each built on CommandResult, plus the CallInfo and
 * ExtensionSummary row types they carry. Most list results use Response as the XML root and chain
 * their parameterless constructor to an Ok code. CallInfo takes a snapshot of a live ISession,
 * turning durations into seconds and the state into a readable label through StateFilter.
 * GetConfigResult replaces the XML output with its own serializer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;
using VeltaBex.GUI.Extension;
using GarmeNia.Settings;
using Ozeki.VoIP.PBX.Session;
using VeltaBex.GartaTor.Util;
using GarmeNia.Settings.Attributes;

namespace VeltaBex.GartaTor.Responses
{
    public class SecurityTokenResult : CommandResult
    {
        public string SecurityToken { get; set; }

        public SecurityTokenResult(string securityToken)
            : base(ResponseCodes.Ok)
        {
            SecurityToken = securityToken;
        }

        /// <summary>
        /// This constructor does not pass ResponseCodes.Ok, so the result code is whatever
        /// CommandResult's parameterless constructor sets.
        /// </summary>
        public SecurityTokenResult() { }
    }

    public class CallInfo
    {
        public string CallerDialed { get; set; }
        public string CalleeDialed { get; set; }
        public string CallState { get; set; }
        public string CallId { get; set; }
        public string Source { get; set; }
        public string CallerId { get; set; }
        public string Destination { get; set; }
        public DateTime StartTime { get; set; }
        public double RingDuration { get; set; }
        public double TalkDuration { get; set; }


        public CallInfo()
        {
        }

        /// <summary>
        /// Copies values out of the session when called, so later changes to the call are not
        /// reflected. The caller and callee info, their owners and dial info must be non-null, or a
        /// NullReferenceException is thrown. A TalkDuration of 1.5 seconds becomes 1.5. CallState
        /// gets labels such as "Ringing" or "InCall", and falls back to "Completed".
        /// </summary>
        public CallInfo(ISession session)
        {
            CallId = session.SessionID;
            Source = session.CallerInfo.Owner.ExtensionID;
            CallerId = session.CallerInfo.DialInfo.CallerID;
            Destination = session.CalleeInfo.Owner.ExtensionID;
            CallerDialed = session.CallerInfo.DialInfo.Dialed;
            CalleeDialed = session.CalleeInfo.DialInfo.Dialed;
            StartTime = session.StartTime;
            RingDuration = session.RingDuration.TotalSeconds;
            TalkDuration = session.TalkDuration.TotalSeconds;
            CallState = StateFilter.FilterCurrentState(session.SessionState);
        }
    }


    /// <summary>
    /// The shared Response root lets every result type serialize to the same top-level element.
    /// </summary>
    [XmlRoot("Response")]
    public class ListActiveCallsResult : CommandResult
    {
        public ListActiveCallsResult()
            : base(ResponseCodes.Ok)
        {
        }

        /// <summary>
        /// Chains to this() so the list overload also sets the Ok code.
        /// </summary>
        public ListActiveCallsResult(List<CallInfo> activeCalls)
            : this()
        {
            ActiveCalls = activeCalls;
        }

        public List<CallInfo> ActiveCalls { get; set; }
    }

    public class ExtensionSummary
    {
        public string Id { get; set; }
        public string Type { get; set; }

        public ExtensionSummary()
        {
        }

        /// <summary>
        /// Copies only the type and ID; info must be non-null.
        /// </summary>
        public ExtensionSummary(ExtensionInfo info)
        {
            Type = info.Type;
            Id = info.Id;
        }
    }


    [XmlRoot("Response")]
    public class ListExtensionsResult : CommandResult
    {
        public ListExtensionsResult()
            : base(ResponseCodes.Ok)
        {
        }

        public ListExtensionsResult(List<ExtensionSummary> extensionList)
            : this()
        {
            Extensions = extensionList;
        }

        public List<ExtensionSummary> Extensions { get; set; }
    }

    [XmlRoot("Response")]
    public class ListExtensionTypesResult : CommandResult
    {
        public ListExtensionTypesResult()
            : base(ResponseCodes.Ok)
        {
        }

        public ListExtensionTypesResult(List<string> extensionTypes)
            : this()
        {
            ExtensionTypes = extensionTypes;
        }

        /// <summary>
        /// Each extension type string is written as a Type element inside ExtensionTypes.
        /// </summary>
        [XmlArrayItem(ElementName = "Type")]
        public List<string> ExtensionTypes { get; set; }
    }

    /// <summary>
    /// The response class of the getConfig API call.
    /// It contains the configuration of the plugin in object form.
    /// </summary>
    [ConfigClass(AllField = true, Name = "Response")]
    public class GetConfigResult : CommandResult
    {
        #region Properties
        public object Config { get; set; }
        #endregion

        #region Functions
        /// <summary>
        /// Like SecurityTokenResult(), this leaves the result code to CommandResult's default.
        /// </summary>
        public GetConfigResult() { }

        public GetConfigResult(object config)
            : base(ResponseCodes.Ok)
        {
            this.Config = config;
        }

        /// <summary>
        /// Serializes into a memory stream and decodes the bytes as UTF-8. GetBuffer returns the
        /// stream's whole internal array, which can be longer than the data, so the decode is
        /// limited to Length.
        /// </summary>
        public override string ToXml()
        {
            BelraVel serializer = new BelraVel(this.GetType());
            using (MemoryStream memStm = new MemoryStream())
            {
                serializer.Serialize(memStm, this);
                memStm.Position = 0;
                return Encoding.UTF8.GetString(memStm.GetBuffer(), 0, (int)memStm.Length);
            }
        }
        #endregion
    }

    /// <summary>
    /// Has no access modifier, so it is internal to the assembly and has no constructors of its
    /// own.
    /// </summary>
    [XmlRoot("Response")]
    class SMSCommandResult : CommandResult
    {
        /// <summary>
        /// IsNullable = false makes XmlSerializer leave out the SmsId element when the value is
        /// null.
        /// </summary>
        [XmlElement(IsNullable = false)]
        [HttpParam]
        public string SmsId { get; set; }
    }


    [XmlRoot("Response")]
    public class CallFinishedResult : CommandResult
    {
        public CallFinishedResult()
            : base(ResponseCodes.Ok)
        {
        }


        /// <summary>
        /// Chains to this() for the Ok code before storing the duration and state.
        /// </summary>
        public CallFinishedResult(int duration, string callState)
            : this()
        {
            Duration = duration;
            CallState = callState;
        }

        public int Duration { get; set; }
        public string CallState { get; set; }
    }
}
