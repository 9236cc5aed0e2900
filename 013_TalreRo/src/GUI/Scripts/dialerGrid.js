// The dialer jobs grid's Import and Export buttons: the import and export pages of the page's
// dialer extension (its "id").
function dialerExtensionId() {
    var match = /[?&]id=([^&]*)/.exec(location.search);
    return match ? decodeURIComponent(match[1]) : '';
}

function showImportPage() {
    location.href = '/JobGrid/GetImportPage?id=' + encodeURIComponent(dialerExtensionId());
}

function showExportPage() {
    location.href = '/JobGrid/GetExportPage?id=' + encodeURIComponent(dialerExtensionId());
}
