// A file picked in a page's file field is uploaded at once (to /Upload, into the site's uploads
// folder); the field's name then moves to a hidden field holding the stored file name, so the form
// posts that name, which the server resolves with UploadUtility.
$(document).on('change', 'input[type=file]', function () {
    var input = $(this);
    var stored = input.data('storedName');
    if (!stored) {
        stored = $('<input type="hidden" />').attr('name', input.attr('name')).insertAfter(input);
        input.data('storedName', stored).removeAttr('name');
    }
    stored.val('');
    if (this.files.length == 0) {
        return;
    }
    var data = new FormData();
    data.append('file', this.files[0]);
    var request = new XMLHttpRequest();
    request.open('POST', '/Upload');
    request.onload = function () {
        if (request.status == 200) {
            stored.val(request.responseText);
        } else {
            alert('The file could not be uploaded.');
        }
    };
    request.send(data);
});
