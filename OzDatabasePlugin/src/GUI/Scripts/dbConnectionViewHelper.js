// The database connection of the SQL API forms (DbConnectionView.cshtml): in simple mode the
// connection string is made of the server, database and account fields, which native connectors
// (MSSQL, MySQL) take; in advanced mode it is typed. The form posts only the connection string.
function EnableCurrentRadioEntity(name, entityId) {
    var simple = $('#radioList_' + name + ' input:checked').val() == 'Simple';
    $('#simpleConfigDiv').toggleClass('hidden', !simple).toggle(simple);
    $('#advancedConfigDiv').toggleClass('hidden', simple).toggle(!simple);
}

var DbConnectionView = {
    // Simple mode is offered for the native connectors only.
    dataSourceChanged: function () {
        var native = $('#DataSource').val() == 'MSSQL' || $('#DataSource').val() == 'MySQL';
        $('#_1_id_ConfigMode').prop('disabled', !native);
        if (!native) {
            $('#_2_id_ConfigMode').prop('checked', true);
        }
        EnableCurrentRadioEntity('ConfigMode');
    },

    connectionString: function () {
        var parts = $('#DataSource').val() == 'MySQL'
            ? ['Server=', $('#id_Server').val(), ';Database=', $('#id_DatabaseName').val(), ';Uid=', $('#id_Username').val(), ';Pwd=', $('#id_Password').val(), ';']
            : ['Data Source=', $('#id_Server').val(), ';Initial Catalog=', $('#id_DatabaseName').val(), ';User ID=', $('#id_Username').val(), ';Password=', $('#id_Password').val(), ';'];
        return parts.join('');
    }
};

$(function () {
    $('#DataSource').on('change', DbConnectionView.dataSourceChanged);
    DbConnectionView.dataSourceChanged();
});

// Before the form is sent (capture, so ahead of the form's own submit handler) simple mode writes
// its connection string.
document.addEventListener('submit', function () {
    if ($('#radioList_ConfigMode input:checked').val() == 'Simple') {
        $('#id_ConnectionString').val(DbConnectionView.connectionString());
    }
}, true);
