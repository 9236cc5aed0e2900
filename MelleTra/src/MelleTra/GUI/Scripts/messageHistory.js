// The message history grids (MessageHistoryController, ExtensionMessageHistoryController): a
// message's details (GetMessageDetails) and moving the ticked messages to another folder
// (InitMoveMessages offers the folders, MoveMessages moves them).
function getMessageDetails(messageId) {
    $.get('/MessageHistory/GetMessageDetails', { messageID: messageId }, function (html) {
        var content = $('<div />').html(html);
        content.dialog({ modal: true, width: 650, title: content.find('#titleBarInfo').text(), close: function () { $(this).remove(); } });
    });
    return false;
}

function initMoveMessages(extension) {
    var ids = $('input[name=sel_chkb]:checked').map(function () { return this.value; }).get();
    if (ids.length == 0) {
        alert('Select the messages to move.');
        return;
    }
    var controller = extension ? 'ExtensionMessageHistory' : 'MessageHistory';
    $.get('/' + controller + '/InitMoveMessages', { extension: extension }, function (html) {
        $('<div />').html(html).dialog({
            modal: true,
            width: 450,
            title: 'Move ' + ids.length + ' message(s)',
            close: function () { $(this).remove(); },
            buttons: {
                Move: function () {
                    $.ajax({
                        type: 'POST',
                        url: '/' + controller + '/MoveMessages',
                        data: { ids: ids, folder: $(this).find('#moveMessages-folder').val() },
                        traditional: true,
                        success: function () { location.reload(); }
                    });
                },
                Cancel: function () { $(this).dialog('close'); }
            }
        });
    });
}
