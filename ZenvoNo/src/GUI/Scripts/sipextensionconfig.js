// The "Find user" link of the extension forms: the system's users (SIPAvailableUsers.cshtml) in a
// dialog, filtered as the search text is typed; the chosen user becomes the form's User.
function ShowAvailableUsers() {
    $('#availableUsersInternal').dialog({ modal: true, width: 450 });
    return false;
}

function Search(containerId, inputId) {
    var text = $('#' + inputId).val().toLowerCase();
    $('#' + containerId + ' tr:not(.thRow)').each(function () {
        $(this).toggle($(this).find('.searchTd').text().toLowerCase().indexOf(text) != -1);
    });
}

function selectUser(userId) {
    $('#UserIDs').val(userId || 'None');
    $('#availableUsersInternal').dialog('close');
    return false;
}
