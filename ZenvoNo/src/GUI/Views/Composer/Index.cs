namespace ZenvoNo.GUI.Views.Composer
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    /// <summary>
    /// The Compose page: the composer form (Composer.cshtml) and the page functions it calls.
    /// Without a message type the form offers the SMS lines, so the message goes as SMS.
    /// </summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/Composer/Index.cshtml")]
    public class Index : System.Web.Mvc.WebViewPage<global::ZenvoNo.GUI.Composer.ComposerGUIModel>
    {
        public override void Execute()
        {
            ViewBag.Title = "Compose message";
            Layout = IsAjax ? null : EltaTor.ViewConfig.Layout;

            WriteLiteral("<h2>Compose message</h2>\r\n");
            Write(Html.Partial("~/GUI/Views/Composer/Composer.cshtml", Model));
            WriteLiteral(@"<p id=""composerResult""></p>
<script type=""text/javascript"">
    function changeSource() {
        $('#from').val($('#messageSource option:selected').attr('data-tel'));
    }

    function preCheckTextArea() {
        var length = $('#smsMessageData').val().length;
        var info = length + ' character(s)';
        if ($('#messageType').val() != 'Email') {
            info += ', ' + Math.max(1, Math.ceil(length / 160)) + ' SMS message(s)';
        }
        $('#validSmsTextInfo span').text(info);
    }

    function sendMessage() {
        if (!$('#messageType').val()) {
            $('#messageType').val('SMS');
        }
        $.post('/Composer/EnqueueMessage', $('#mainForm').serialize(), function (result) {
            $('#composerResult').text('Message ' + (result.MessageID || '') + ': ' + result.Status);
        }, 'json');
    }
</script>
");
        }
    }
}
