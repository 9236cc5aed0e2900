// The character replacing rules of the SQL SMS form (ViewSqlSmsCharacterReplacing.cshtml): a rule
// "from->to" replaces a character or string in the messages' SQL values.
function AddCharReplaceRule() {
    var from = $('#CharRepFrom').val();
    if (from == '') {
        return;
    }
    var rule = from + '->' + $('#CharRepTo').val();
    if ($('#CharReplaceRules option').filter(function () { return this.value == rule; }).length == 0) {
        $('<option />').val(rule).text(rule).appendTo('#CharReplaceRules');
    }
    $('#CharRepFrom, #CharRepTo').val('');
}

function RemoveCharReplaceRule() {
    $('#CharReplaceRules option:selected').remove();
}

// A list posts only its selected options: before the form is sent (capture, so ahead of the
// form's own submit handler) every rule is selected.
document.addEventListener('submit', function () {
    $('#CharReplaceRules option').prop('selected', true);
}, true);
