// The Test button of the e-mail line form (EmailConfig, group "Testing"): the SMTP settings as the
// form holds them, saved or not, send a test e-mail to the default sender address
// (/EmailTest/TestEmail), and its result is shown beside the button.
var EmailConfigTest = {
    testEmail: function () {
        var result = $('#emailTestResult').text('Sending test e-mail...');
        $.post('/EmailTest/TestEmail', $('#configForm').serialize(), function (answer) {
            if (answer.Result == 'Success') {
                result.text('The test e-mail was sent to ' + $('#DefaultSenderAddress').val() + '.');
                $('#NumberOfSentMessages').val(parseInt($('#NumberOfSentMessages').val() || '0', 10) + 1);
            } else {
                result.text('The test e-mail could not be sent: ' + answer.Result);
            }
        }, 'json').fail(function () {
            result.text('The test e-mail could not be sent.');
        });
    }
};

$(function () {
    $('#NumberOfSentMessages').closest('.field').after($('<div class="field" />').append(
        $('<input type="button" id="emailTest" value="Test" />').on('click', EmailConfigTest.testEmail),
        ' <span id="emailTestResult"></span>'));
});
