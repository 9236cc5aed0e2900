// The error report page: Submit has the server generate the report, whose progress is shown; then
// Continue downloads it (saved to disk) or has the server upload it, and shows the upload's answer.
var reportId;

$(function () {
    $('#afterGenerationDiv, #hiddenDivChoose, #hiddenDivOfflineMethod, #hiddenDivOnlineMethod').hide();
    $('#hiddenDivChoose').append('<input type="button" id="continueButton" value="Continue" onclick="Continue();" />');
});

function CheckTextAreaLength() {
    var description = $('#problemDescription');
    if (description.val().length > 2000)
        description.val(description.val().substring(0, 2000));
}

function Generate() {
    reportId = new Date().getTime().toString();
    $('#generateButton').attr('disabled', 'disabled');
    $('#hiddenDivChoose, #hiddenDivOfflineMethod, #hiddenDivOnlineMethod').hide();
    $('#afterGenerationDiv').show();
    $.post('/ErrorReport/Generate', { id: reportId, userInfo: $('#problemDescription').val() }, ShowGenerationState);
}

function ShowGenerationState() {
    $.ajax({ url: '/ErrorReport/GetGenerationState', data: { id: reportId }, dataType: 'json', cache: false, success: function (result) {
        $('#currentGenerationState').text(result.state || '');
        if (result.state == 'Success') {
            $('#generateButton').removeAttr('disabled');
            $('#hiddenDivChoose').show();
            LoadSendMethodDiv();
        } else if (result.state && result.state.indexOf('Failure') == 0) {
            $('#generateButton').removeAttr('disabled');
        } else {
            setTimeout(ShowGenerationState, 1000);
        }
    }});
}

function LoadSendMethodDiv() {
    var offline = $('#radioMethod1').is(':checked');
    $('#hiddenDivOfflineMethod').toggle(offline);
    $('#hiddenDivOnlineMethod').toggle(!offline);
}

function Continue() {
    if ($('#radioMethod1').is(':checked')) {
        window.location = '/ErrorReport/GetGeneratedFile?id=' + reportId;
        return;
    }
    $('#continueButton').attr('disabled', 'disabled');
    $('#currentGenerationState').text('Uploading...');
    $.get('/ErrorReport/UploadGeneratedFile', { id: reportId }, ShowUploadState);
}

function ShowUploadState() {
    $.ajax({ url: '/ErrorReport/CheckUploadState', data: { id: reportId }, dataType: 'text', cache: false, success: function (result) {
        if (result && result != 'null') {
            $('#currentGenerationState').text($.parseJSON(result));
            $('#continueButton').removeAttr('disabled');
        } else {
            setTimeout(ShowUploadState, 1000);
        }
    }});
}
