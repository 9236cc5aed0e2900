// The Details link of the addressbook contacts grid (AddressbookContactsGridItem): the contact's
// details (GetContactDetails, AddressbookContactDetails.cshtml) in a dialog.
var contactsGridDetailsHelper = {
    getContactDetails: function (id) {
        $.get('/AddressbookContacts/GetContactDetails', { id: id }, function (html) {
            var content = $('<div />').html(html);
            content.dialog({ modal: true, width: 650, title: content.find('#contactDivTitle h3').text(), close: function () { $(this).remove(); } });
        });
        return false;
    }
};
