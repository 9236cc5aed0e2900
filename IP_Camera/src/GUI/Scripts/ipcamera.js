// The CCTV camera page (ShowIPCamera.cshtml): the camera's state, and its pan/tilt buttons, which
// the server carries out on the page's call to the camera (the page address's callId).
var MoveDirection = {
    Up: 'Up', Down: 'Down', Left: 'Left', Right: 'Right',
    LeftUp: 'LeftUp', RightUp: 'RightUp', LeftDown: 'LeftDown', RightDown: 'RightDown'
};

var CameraHandler = {
    callId: null,

    post: function (action, fields, done) {
        fields.extensionId = dialedNumber;
        fields.callId = CameraHandler.callId || '';
        var body = [];
        for (var name in fields) {
            body.push(encodeURIComponent(name) + '=' + encodeURIComponent(fields[name]));
        }
        var request = new XMLHttpRequest();
        request.open('POST', '/DisplayCamera/' + action);
        request.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        request.onload = function () {
            if (done) {
                done(request.responseText ? JSON.parse(request.responseText) : null);
            }
        };
        request.send(body.join('&'));
    },

    moveCamera: function (direction) {
        CameraHandler.post('MoveCamera', { moveDirection: direction });
    },

    setHomePosition: function () {
        CameraHandler.post('SetHomePosition', {});
    },

    goToHomePosition: function () {
        CameraHandler.post('GoToHomePosition', {});
    },

    // The picture's size, and the pan/tilt buttons if the camera has them.
    showAttributes: function () {
        CameraHandler.post('GetCameraAttributes', {}, function (result) {
            var state = document.getElementById('CameraStateParagraph');
            if (!result || !result.data) {
                state.innerHTML = 'Camera ' + dialedNumber + ' is not in a call of this page.';
                return;
            }
            state.innerHTML = 'Camera ' + dialedNumber + ' is connected.';
            var box = document.getElementById('CameraDisplayBox');
            if (result.data.Width && result.data.Height) {
                box.style.width = result.data.Width + 'px';
                box.style.height = result.data.Height + 'px';
            }
            var ptz = document.getElementById('PTZControl');
            ptz.className = result.data.PtzSupported ? 'PTZControl' : 'PTZControl hidden';
        });
    }
};

(function () {
    var match = /[?&]callId=([^&]*)/i.exec(location.search);
    CameraHandler.callId = match ? decodeURIComponent(match[1]) : null;
    if (document.readyState == 'loading') {
        document.addEventListener('DOMContentLoaded', CameraHandler.showAttributes);
    } else {
        CameraHandler.showAttributes();
    }
})();
