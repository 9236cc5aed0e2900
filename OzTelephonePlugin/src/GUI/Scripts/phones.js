// The phones grid's links: a phone's configuration form (Add phone: an empty one, whose IP address
// is typed in) opens in a dialog on this page; a phone's web interface opens in a new window.
function loadConfigForm(id) {
    $.get('/TelephoneExtensionConfigGenerator/Index', { id: id }, function (html) {
        var dialog = $('#phoneConfigDialog');
        if (dialog.length == 0) {
            dialog = $('<div id="phoneConfigDialog" />').appendTo('body');
        }
        dialog.html(html);
        if (!id) {
            dialog.find('#IpAddress').removeAttr('readonly');
        }
        dialog.dialog({ modal: true, width: 600, title: id ? 'Configure phone' : 'Add phone' });
    });
}

// The chosen model's web interface port, in the configuration URL.
function setPortOfBrand() {
    $.post('/TelephoneExtensionConfigGenerator/GetDefaultConfigPortOfBrand', { brand: $('#Models').val() }, function (result) {
        $('#ConfigUrl').val('http://' + $('#IpAddress').val() + ':' + result.port);
    }, 'json');
}

function launchPhoneInterface(url) {
    window.open(url.indexOf('://') == -1 ? 'http://' + url : url, '_blank');
}
