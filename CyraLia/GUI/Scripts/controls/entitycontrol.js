// Uninstall links of the details pages' Manage panel (DetailsController.CreateUninstallLink).
var EntityDetails = {
    confirmUninstall: function (controller, id, redirectUrl) {
        if (confirm('Do you really want to uninstall ' + id + '?')) {
            EntityDetails.uninstall('/' + controller + '/Delete?id=' + encodeURIComponent(id), redirectUrl);
        }
    },

    // Extensions and outside lines: Delete keeps their dial plan rules, DeletewithRule removes them too.
    confirmExtUninstall: function (controller, id, redirectUrl) {
        if (confirm('Do you really want to uninstall ' + id + '?')) {
            var action = confirm('Remove the dial plan rules of ' + id + ' as well?') ? 'DeletewithRule' : 'Delete';
            EntityDetails.uninstall('/' + controller + '/' + action + '?id=' + encodeURIComponent(id), redirectUrl);
        }
    },

    uninstall: function (url, redirectUrl) {
        fetch(url, { credentials: 'same-origin' }).then(function () { location.href = redirectUrl; });
    }
};
