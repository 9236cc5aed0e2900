namespace MelleTra.GUI.Views
{
    public partial class CallRecordingForwardRecordsCustomView : System.Web.Mvc.WebViewPage<dynamic>
    {
    }
}
