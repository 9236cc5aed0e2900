// The dial plan table (DialPlan/Header, Table, TableRow, Footer): adding a rule, changing the order
// of the rules and deleting the ticked ones.
var DialplanTable = {
    // A new rule of the chosen filter's kind, for the page's extension if it has one.
    addNewRule: function (containerClass) {
        var query = { type: $('#ruleTypeCombobox').val() };
        var extId = $('input[name=extid]').val();
        if (extId) {
            query.extId = extId;
        }
        location.href = '/Dialplan/AddRule?' + $.param(query);
    },

    ruleClicked: function (id) {
        DialplanTable.showRuleEditor(id);
    },

    showRuleEditor: function (id) {
        if (id) {
            location.href = '/Dialplan/EditRule?id=' + encodeURIComponent(id);
        }
    },

    beginSortRules: function () {
        $('#dialPlanSortButton').hide();
        $('#dialPlanCancelSortButton').show();
        $('#dialPlanSaveButton').removeClass('hidden').show();
    },

    cancelSortRules: function () {
        location.reload();
    },

    // A rule moves past the next shown rule; the rules of other filters, which the table holds
    // hidden, keep their places among the others.
    moveUpRule: function (id) {
        var row = $(document.getElementById(id));
        var previous = row.prevAll('tr[id]:not(.hidden)').first();
        if (previous.length) {
            row.insertBefore(previous);
            DialplanTable.beginSortRules();
        }
    },

    moveDownRule: function (id) {
        var row = $(document.getElementById(id));
        var next = row.nextAll('tr[id]:not(.hidden)').first();
        if (next.length) {
            row.insertAfter(next);
            DialplanTable.beginSortRules();
        }
    },

    // The whole dial plan's order, hidden rules included, as the table now holds it.
    saveRules: function () {
        var ruleIDs = $('#dialPlanTable tr[id]').map(function () { return this.id; }).get();
        $.ajax({
            type: 'POST',
            url: '/Dialplan/SaveDialPlanOrder',
            data: { ruleIDs: ruleIDs },
            traditional: true,
            success: function (message) {
                $('#dialPlanResult').text(message);
                $('#dialPlanSaveButton, #dialPlanCancelSortButton').hide();
                $('#dialPlanSortButton').show();
            }
        });
    },

    deleteSelected: function () {
        var ruleIDs = $('#dialPlanTable input[name=selectedForDelete]:checked').map(function () { return this.value; }).get();
        if (ruleIDs.length == 0 || !confirm('Do you want to delete the ' + ruleIDs.length + ' selected rule(s)?')) {
            return;
        }
        $.ajax({
            type: 'POST',
            url: '/Dialplan/DeleteRules',
            data: { ruleIDs: ruleIDs },
            traditional: true,
            success: function () {
                location.reload();
            }
        });
    },

    // A rule's conditions in full, as the tooltip of its conditions cell.
    addConditionsTooltip: function () {
        $('#dialPlanTable td.conditions').each(function () {
            this.title = $.trim($(this).text());
        });
    }
};
