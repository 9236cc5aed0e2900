// The Autodetect of the SMS modem form (GsmModemDetector.cshtml): the modem on the chosen port is
// looked for (AutoDetectGsmModem), its progress is shown in a popup from the detection result
// (GetGsmModemDetectionResult) until it ends, and the port settings and SMS center found fill the
// form. Stop ends the detection (AutoDetectGsmModemStop).
var GsmAutodetect = {
    url: function (action) {
        return '/SmsGsmConfigGenerator/' + action;
    },

    query: function () {
        return { driverId: $('input[name=ID]').val(), portName: $('#SelectedPortName').val() };
    },

    start: function () {
        var popup = $('#gsmAutodetectPopup').show();
        popup.find('.log').empty();
        popup.find('.state').text('Starting autodetection...');
        $.getJSON(GsmAutodetect.url('AutoDetectGsmModem'), GsmAutodetect.query(), function (answer) {
            popup.find('.state').text(answer.state == 'Started' ? 'Detecting...' : 'The autodetection could not be started.');
            if (answer.state == 'Started') {
                GsmAutodetect.poll();
            }
        });
    },

    poll: function () {
        $.getJSON(GsmAutodetect.url('GetGsmModemDetectionResult'), { driverId: GsmAutodetect.query().driverId }, function (answer) {
            var popup = $('#gsmAutodetectPopup');
            // Each answer brings the entries logged since the one before.
            var log = popup.find('.log');
            $.each(answer.logentries || [], function (i, entry) {
                $('<div />').text(entry).appendTo(log);
            });
            if (answer.state == 'Processing') {
                GsmAutodetect.timer = setTimeout(GsmAutodetect.poll, 1000);
                return;
            }
            popup.find('.state').text(answer.state == 'Completed' && answer.baudRate ? 'A modem was found.'
                : answer.state == 'Canceled' ? 'The autodetection was stopped.' : 'No modem was found.');
            if (answer.baudRate) {
                GsmAutodetect.fill(answer);
            }
        });
    },

    // The port settings found: the baud rate, the flow control (System.IO.Ports.Handshake: None,
    // XOnXOff, RequestToSend, RequestToSendXOnXOff) and the SMS center.
    fill: function (answer) {
        $('#BaudRate').val('br' + answer.baudRate);
        $('#HwHandshake').val(answer.flowControl == 2 || answer.flowControl == 3 ? 'RtsCts' : 'None');
        $('#SwHandshake').val(answer.flowControl == 1 || answer.flowControl == 3 ? 'Xonoff' : 'None');
        if (answer.smsCAddress) {
            $('#SmsServiceCenterAddress').val(answer.smsCAddress);
        }
    },

    stop: function () {
        clearTimeout(GsmAutodetect.timer);
        $.get(GsmAutodetect.url('AutoDetectGsmModemStop'), { drvId: GsmAutodetect.query().driverId, portName: GsmAutodetect.query().portName });
        $('#gsmAutodetectPopup').find('.state').text('The autodetection was stopped.');
    },

    close: function () {
        GsmAutodetect.stop();
        $('#gsmAutodetectPopup').hide();
    }
};

$(function () {
    $('#SelectedPortName').after(' ', $('<input type="button" id="gsmAutodetect" value="Autodetect" />').on('click', GsmAutodetect.start),
        $('<div id="gsmAutodetectPopup" />').hide().append('<p class="state"></p><div class="log"></div>',
            $('<input type="button" value="Stop" />').on('click', GsmAutodetect.stop), ' ',
            $('<input type="button" value="Close" />').on('click', GsmAutodetect.close)));
});
