// Stand-in for the engine's browser client of its media gateway (ozWebClient.js, served by /WebphoneAPI as
// the embedded resource VelneZa.GUI.Scripts.ozWebClient.js), holding only what the webphone pages call.
// The gateway stand-in (stubs/VoIPSDK, Ozeki.MediaGateway) opens no port, so no browser reaches it: a
// connection fails at once (State CONNECTION_FAILED), no call comes in, and a call placed ends at once.
// Served for the gateway at {SERVER_ADDRESS}, version {VER}.
var CallState = {
    COMPLETED: 'COMPLETED',
    REJECTED: 'REJECTED',
    BUSY: 'BUSY',
    NOT_FOUND: 'NOT_FOUND'
};

var OzMicrophone = {
    // The microphones come with the gateway's media connection: none here.
    getNames: function () {
        return [];
    }
};

var OzWebClient = (function () {
    var connectionStateHandler = null;
    var attempt = null;

    function reportState(status) {
        if (connectionStateHandler) {
            connectionStateHandler(status);
        }
    }

    function Call() {
        var call = this;
        var stateHandler = null;
        var end = function () {
            setTimeout(function () {
                if (stateHandler) {
                    stateHandler(call, CallState.COMPLETED);
                }
            }, 0);
        };
        this.onCallStateChanged = function (handler) { stateHandler = handler; };
        this.start = end;
        this.accept = end;
        this.reject = function () { };
        this.hangUp = function () { };
    }

    return {
        onConnectionStateChanged: function (handler) {
            connectionStateHandler = handler;
        },

        // No call comes in without a gateway connection.
        onIncomingCall: function (handler) {
        },

        connect: function (serverAddress, extensionId, authInfo) {
            clearTimeout(attempt);
            attempt = setTimeout(function () {
                reportState({ State: 'CONNECTION_FAILED', Reason: 'The media gateway at ' + serverAddress + ' cannot be reached.' });
            }, 0);
        },

        // Drops a connection attempt still under way.
        disconnect: function () {
            clearTimeout(attempt);
        },

        createCall: function (phoneNumber) {
            return new Call();
        }
    };
})();
