// The dialer jobs grid's Import and Export buttons: the import and export pages of the page's
// dialer extension (its "id", in the query string or the route: /JobGrid/JobIndex/8000).
function dialerExtensionId() {
    var match = /[?&]id=([^&]*)/.exec(location.search) || /^\/[^\/]+\/[^\/]+\/([^\/]+)/.exec(location.pathname);
    return match ? decodeURIComponent(match[1]) : '';
}

function showImportPage() {
    location.href = '/JobGrid/GetImportPage?id=' + encodeURIComponent(dialerExtensionId());
}

function showExportPage() {
    location.href = '/JobGrid/GetExportPage?id=' + encodeURIComponent(dialerExtensionId());
}
