// The Recording cell of the call history grids (CallHistoryController, ExtensionCallHistoryController):
// download, play and delete the call's recording, and download its packet log (wireshark capture).
function downloadFile(url) {
    var link = $('<a download />').attr('href', url).appendTo('body');
    link[0].click();
    link.remove();
}

function getRecordingFile(id) {
    downloadFile('/CallHistory/GetRecordingFile?id=' + encodeURIComponent(id));
}

function getWiresharkLog(id) {
    downloadFile('/CallHistory/GetPacketLogs?id=' + encodeURIComponent(id));
}

// One player for the page: the same button again stops it, another button plays its recording.
var recordingPlayer = { audio: null, buttonId: null };

function setAndPlayMedia(url, buttonId) {
    var playing = recordingPlayer.audio != null && recordingPlayer.buttonId == buttonId;
    if (recordingPlayer.audio != null) {
        recordingPlayer.audio.pause();
        $(document.getElementById(recordingPlayer.buttonId)).attr({ alt: 'play', title: 'Play recording' });
        recordingPlayer.audio = null;
    }
    if (playing) {
        return;
    }
    recordingPlayer.audio = new Audio(url);
    recordingPlayer.buttonId = buttonId;
    $(document.getElementById(buttonId)).attr({ alt: 'stop', title: 'Stop playing' });
    recordingPlayer.audio.onended = function () {
        setAndPlayMedia(url, buttonId);
    };
    recordingPlayer.audio.play();
}

function deleteRecordingFile(id) {
    if (!confirm('Do you want to delete the recording of this call?')) {
        return;
    }
    $.post('/CallHistory/DeleteRecordingFile', { id: id }, function () {
        $.each(['download_', 'play_', 'delete_'], function () {
            $(document.getElementById(this + id)).closest('span').remove();
        });
    });
}
