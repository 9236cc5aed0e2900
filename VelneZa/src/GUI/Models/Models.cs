using System.Collections.Generic;
using System.Runtime.Serialization;
using EltaTor.Templates.Grid;

namespace VelneZa.GUI.Models
{
    [DataContract]
    public class TestResultModel
    {
        public TestResultModel(bool success, string result, List<string> logEntries)
        {
            Success = success;
            Result = result;
            LogEntries = logEntries;
        }

        [DataMember] public bool Success { get; set; }
        [DataMember] public string Result { get; set; }
        [DataMember] public List<string> LogEntries { get; set; }
    }

    public class QuestionModel
    {
        public QuestionModel(string refererUrl, string webphoneId, List<string> inputFields)
        {
            RefererUrl = refererUrl;
            WebphoneId = webphoneId;
            InputFields = inputFields;
        }

        public string RefererUrl { get; private set; }
        public string WebphoneId { get; private set; }
        public List<string> InputFields { get; private set; }
    }

    public class SendOfflineMessageModel
    {
        public SendOfflineMessageModel() { }

        public SendOfflineMessageModel(string refererUrl, string webphoneId)
        {
            RefererUrl = refererUrl;
            WebphoneId = webphoneId;
        }

        public string RefererUrl { get; set; }
        public string WebphoneId { get; set; }
        public string CustomerName { get; set; }
        public string SenderEmail { get; set; }
        public string MessageSubject { get; set; }
        public string MessageText { get; set; }
    }

    public class JavascriptApiGridFilterProperties : GridFilterProperties
    {
    }
}

namespace VelneZa.GUI.Models
{
    [DataContract]
    public class JavascriptApiClientInfo
    {
        [DataMember] public string ID { get; set; }
        [DataMember] public string RemoteAddress { get; set; }
        [DataMember] public string User { get; set; }
        [DataMember] public string LoginDate { get; set; }
        [DataMember] public string ClientState { get; set; }
    }

    public class JavascriptApiClientGridControlItem : IGridControlItem
    {
        public JavascriptApiClientGridControlItem(JavascriptApiClientInfo info)
        {
            ID = info.ID;
            RemoteAddress = info.RemoteAddress;
            User = info.User;
            LoginDate = info.LoginDate;
            ClientState = info.ClientState;
        }

        public string ID { get; private set; }
        public string RemoteAddress { get; set; }
        public string User { get; set; }
        public string LoginDate { get; set; }
        public string ClientState { get; set; }
    }
}

namespace VelneZa.GUI.JsEditor
{
    public class JsEditorModel
    {
        public JsEditorModel(string testViewLocation, string javascriptSource, string header, string javascript, JsEditorLanguage language)
        {
            TestViewLocation = testViewLocation;
            JavascriptSource = javascriptSource;
            Header = header;
            Javascript = javascript;
            Language = language;
        }

        public string TestViewLocation { get; private set; }
        public string JavascriptSource { get; private set; }
        public string Header { get; private set; }
        public string Javascript { get; private set; }
        public JsEditorLanguage Language { get; private set; }
    }
}
