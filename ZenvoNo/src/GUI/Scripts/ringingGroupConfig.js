// The ring group's member picker (RingGroup.cshtml): extensions and external numbers join the
// members list, whose order is the ringing order. External numbers are also kept in CustomMembers.
function AddNewMember(member, custom) {
    member = $.trim(member || '');
    if (member == '' || $('#CurrentMembers option').filter(function () { return this.value == member; }).length != 0) {
        return;
    }
    $('<option />').val(member).text(member).appendTo('#CurrentMembers');
    if (custom) {
        $('<option />').val(member).text(member).appendTo('#CustomMembers');
        $('#CustomExtension').val('');
    }
}

function RemoveSelectedMember() {
    var selected = $('#CurrentMembers option:selected');
    var member = selected.val();
    selected.remove();
    $('#CustomMembers option').filter(function () { return this.value == member; }).remove();
}

function moveMemberUp() {
    var selected = $('#CurrentMembers option:selected');
    selected.insertBefore(selected.prev());
}

function moveMemberDown() {
    var selected = $('#CurrentMembers option:selected');
    selected.insertAfter(selected.next());
}

// A list posts only its selected options: before the form is sent (capture, so ahead of the
// form's own submit handler) every member is selected.
document.addEventListener('submit', function () {
    $('#CurrentMembers, #CustomMembers').attr('multiple', 'multiple').find('option').prop('selected', true);
}, true);
