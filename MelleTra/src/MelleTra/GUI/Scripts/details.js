// The Details link of the call history grids (CallHistoryInfoDisplay): the call's sessions with
// their log lines (GetCallHistory), a transferred or forwarded leg under the session it came from.
function Details(controller, masterSessionId, title) {
    $.getJSON('/' + controller + '/GetCallHistory', { masterSessionId: masterSessionId }, function (sessions) {
        var content = $('<div class="callHistoryDetails" />');
        $.each(sessions, function () {
            content.append(detailsSession(this));
        });
        content.dialog({ modal: true, width: 700, maxHeight: 500, title: title, close: function () { $(this).remove(); } });
    });
}

function detailsSession(session) {
    var header = session.Source + ' (' + session.SourceType + ') \u2192 ' + session.Destination + ' (' + session.DestinationType + ')';
    if (session.CallerId) {
        header += ', caller id: ' + session.CallerId;
    }
    var block = $('<div style="margin-left: 10px" />').append($('<p><b /></p>').find('b').text(header).end());
    var table = $('<table class="grid" />').appendTo(block);
    $.each(session.Log || [], function () {
        $('<tr />').append($('<td />').text(this.LogDate), $('<td />').text(this.SessionStateString), $('<td />').text(this.Log)).appendTo(table);
    });
    $.each(session.Children || [], function () {
        block.append(detailsSession(this));
    });
    return block;
}
