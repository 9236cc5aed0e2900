// The dialer behaviour of the dialer form (AvailableExtensions.cshtml): each choice's own field
// (the audio file upload) is usable only while it is chosen, and the custom GartaTor script is
// shown only for the custom GartaTor choice.
function EnableCurrentRadioEntity(name, entityId) {
    $('#radioList_' + name + ' input').each(function () {
        var entity = /EnableCurrentRadioEntity\('[^']*', '([^']*)'\)/.exec($(this).attr('onclick') || '');
        if (entity && entity[1] != this.id) {
            $(document.getElementById(entity[1])).prop('disabled', entity[1] != entityId);
        }
    });
}

function hideOrShowGartatorDiv() {
    var custom = $('#_3_id_DialerBehaviour').is(':checked');
    $('#gartatorDiv').toggleClass('hidden', !custom).toggle(custom);
}

$(function () {
    var checked = $('#radioList_DialerBehaviour input:checked');
    if (checked.length) {
        checked[0].onclick();
    }
});
