// A dialog (the webphone's login box) shown over the page: the page's #lean-overlay darkens the page
// behind it.
function showDialog(selector) {
    $('#lean-overlay').css({ position: 'fixed', top: 0, left: 0, width: '100%', height: '100%', background: '#000', opacity: 0.5, zIndex: 100 }).show();
    var dialog = $(selector);
    dialog.css({ position: 'fixed', zIndex: 101, left: '50%', top: '50%', marginLeft: -dialog.outerWidth() / 2, marginTop: -dialog.outerHeight() / 2 }).show();
}

function hideDialog(selector) {
    $('#lean-overlay').hide();
    $(selector).hide();
}
