namespace VelneZa.GUI.Views
{
    /// <summary>
    /// The test form of the dial plan interceptor editor. It posts the routing
    /// values and the edited script to Test and shows the result and the console entries.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/DialPlanTester.cshtml")]
    public class DialPlanTester : System.Web.Mvc.WebViewPage<dynamic>
    {
        public override void Execute()
        {
            WriteLiteral(@"<form id=""jsTesterForm"" onsubmit=""return jsTest(this);"">
Caller ID <input name=""CallerId"" /> Dialed number <input name=""DialedNumber"" />
Call state <select name=""CallState""><option>Initial</option><option>Busy</option><option>NoAnswer</option><option>NotFound</option><option>Transfer</option></select>
<input type=""submit"" value=""Test"" />
</form>
<pre id=""jsTestResult""></pre>
<script>
function jsTest(form) {
    var data = new FormData(form);
    data.append('javascriptSource', document.getElementById('javascriptSource').value);
    var xhr = new XMLHttpRequest();
    xhr.open('POST', '");
            Write(Url.Action("Test"));
            WriteLiteral(@"');
    xhr.onload = function () {
        var r = JSON.parse(xhr.responseText);
        document.getElementById('jsTestResult').textContent = (r.Success ? '' : 'Error: ') + r.Result + '\n' + (r.ConsoleEntries || []).join('\n');
    };
    xhr.send(data);
    return false;
}
</script>
");
        }
    }
}
