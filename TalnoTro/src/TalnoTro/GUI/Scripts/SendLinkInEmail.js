// "Send in e-mail" of the printable details pages (PrintableExtDetails, PrintableSmppDetailsForClients):
// asks for an address and sends the details to it through SendDownloadLink/SendEmail, which answers
// with the result text and the address.
function SendLinkInEmail() {
}

SendLinkInEmail.prototype.ShowSendingPopUp = function (title, subject, content) {
    var dialog = $('<div><p>E-mail address:</p><input type="text" name="emailAddress" style="width: 100%" /><p class="sendResult"></p></div>');
    dialog.dialog({
        modal: true,
        width: 400,
        title: title,
        close: function () { $(this).remove(); },
        buttons: {
            Send: function () {
                var result = dialog.find('.sendResult').text('Sending...');
                $.post('/SendDownloadLink/SendEmail', { emailAddress: dialog.find('input[name=emailAddress]').val(), messageSubject: subject, messageContent: content }, function (answer) {
                    result.text(answer.EmailAddress + ': ' + answer.MessageResult);
                }, 'json');
            },
            Close: function () { $(this).dialog('close'); }
        }
    });
};
