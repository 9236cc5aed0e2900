// The user access profile form (ConfigureACL.cshtml, /ACL/GetConfig): OK saves the form through
// ACL/ReceiveConfig; its dialogs list the profile's users, add users to it (ACL/ReceiveAddedUserConfigs),
// choose the addressbook providers it allows and confirm its deletion (ACL/DeleteConfig, naming the
// profile its users get instead).
function PostConfigAndRedirect() {
    $.post($('#AclForm').attr('action'), $('#AclForm').serialize(), RedirectToGrid);
}

function RedirectToGrid() {
    location.href = '/ACL/Index';
}

function ShowDeletionConfirmationWithoutGridId() {
    $('#ConfirmDeleteDivInternal').dialog({
        modal: true,
        width: 450,
        buttons: {
            'Delete': function () {
                $.post('/ACL/DeleteConfig', { configId: $('#ID').val(), replacementId: $('#accessProfileReplacement').val() || '' }, RedirectToGrid);
            },
            'Cancel': function () {
                $(this).dialog('close');
            }
        }
    });
}

// The dialog's ticks start from the providers the form posts (its hidden AllowedAddressbookProviderIds),
// and OK makes the ticked ones the form's.
function ShowAddressbookProviders() {
    var allowed = $('#hiddenAddressbookProviders input').map(function () { return this.value; }).get();
    $('#changeAddressbookProvidersInternal input:checkbox').each(function () {
        this.checked = $.inArray(this.value, allowed) != -1;
    });
    $('#changeAddressbookProvidersInternal').dialog({
        modal: true,
        width: 500,
        buttons: {
            'OK': function () {
                var hidden = $('#hiddenAddressbookProviders').empty();
                $(this).find('input:checkbox:checked').each(function () {
                    $('<input type="hidden" name="AllowedAddressbookProviderIds" />').val(this.value).appendTo(hidden);
                });
                $(this).dialog('close');
            },
            'Cancel': function () {
                $(this).dialog('close');
            }
        }
    });
}

function Search(containerId, inputId) {
    var text = $('#' + inputId).val().toLowerCase();
    $('#' + containerId + ' tr:not(.thRow)').each(function () {
        $(this).toggle($(this).find('.searchTd').text().toLowerCase().indexOf(text) != -1);
    });
}

function ShowAccessProfileUsers() {
    $('#accessProfileUsersInternal').dialog({ modal: true, width: 450 });
}

// The ticked users (each checkbox is named by the username) are moved to this profile, which is then
// drawn again with its new members.
function ShowAddNewMembers(id) {
    $('#addNewMembersInternal').dialog({
        modal: true,
        width: 600,
        buttons: {
            'Add': function () {
                var users = $(this).find('input:checkbox:checked').map(function () { return this.name; }).get();
                if (users.length == 0) {
                    $(this).dialog('close');
                    return;
                }
                $.ajax({
                    type: 'POST',
                    url: '/ACL/ReceiveAddedUserConfigs',
                    data: { configId: id, profileIds: users },
                    traditional: true,
                    success: function () {
                        location.href = '/ACL/GetConfig/' + encodeURIComponent(id);
                    }
                });
            },
            'Cancel': function () {
                $(this).dialog('close');
            }
        }
    });
}
