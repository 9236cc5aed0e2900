// The website button of the webphone line form (WebsiteButtons.cshtml): the custom pictures are
// chosen only for the custom button, not for the built-in one. ids: the fields' ids, ';' between.
function enableEntity(ids) {
    $.each(ids.split(';'), function (i, id) {
        $(document.getElementById(id)).prop('disabled', false);
    });
}

function disableEntity(ids) {
    $.each(ids.split(';'), function (i, id) {
        $(document.getElementById(id)).prop('disabled', true);
    });
}

$(function () {
    var custom = $('#_2_id_WebphoneImageType:checked');
    if (custom.length) {
        custom[0].onclick();
    }
});
