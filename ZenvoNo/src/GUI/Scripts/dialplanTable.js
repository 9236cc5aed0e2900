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

    // The chosen filter's rules (Dialplan/FilterList) in place of the table, for the page's extension if it has one.
    filterList: function (type) {
        var query = { type: type };
        var extId = $('input[name=extid]').val();
        if (extId) {
            query.extID = extId;
        }
        $('#dialPlanList').load('/Dialplan/FilterList?' + $.param(query));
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

// The dial plan list (DialPlan/Header) spans the whole width of the page's content.
var StyleHelper = {
    removeContentPadding: function () {
        $('#content').css('padding', 0);
    }
};

// The condition and modifier lists of the rule editor (RuleEditor/SelectControl). A list keeps its items
// as the options of its hidden multiple select, which SaveRule reads as "Match--Operator--Parameter",
// with "--OptionalParameter" where there is one, and shows them in its table.
var DialplanSelectControlHelper = {
    controls: {},

    // Called before the control's elements are written, so the control looks them up when used.
    create: function (id) {
        var control = {
            element: function (suffix) {
                return $('#' + id + (suffix || ''));
            },

            showForm: function () {
                control.element('_OperatorSelect').unbind('change').change(control.conditionTypeSelectChanged);
                control.conditionTypeSelectChanged();
                control.element('_Form').show();
                control.element('_showFormBtn').hide();
            },

            hideForm: function () {
                control.element('_Form').hide();
                control.element('_showFormBtn').show();
                control.element('_Param').val('');
                control.element('_OptionalParam').val('');
            },

            // A time profile or a message type is picked from its list; a source condition and a regex
            // modifier take a second value.
            conditionTypeSelectChanged: function () {
                var type = control.element('_TypeSelect').val();
                var operator = control.element('_OperatorSelect').val();
                control.element('_TimeProfileSelect').add(control.element('_TimeProfileSelect_Link')).toggleClass('hidden', type != 'TimeProfile');
                control.element('_MessageTypeSelect').toggleClass('hidden', type != 'MessageType');
                control.element('_Param').toggleClass('hidden', type == 'TimeProfile' || type == 'MessageType');
                control.element('_OptionalParam').toggleClass('hidden', type != 'Source' && operator != 'Regex');
            },

            addItem: function () {
                var type = control.element('_TypeSelect').val();
                var parameter = control.element('_Param').val();
                var optionalParameter = control.element('_OptionalParam').is('.hidden') ? '' : control.element('_OptionalParam').val();
                if (type == 'TimeProfile') {
                    parameter = control.element('_TimeProfileSelect option:selected').text();
                    optionalParameter = control.element('_TimeProfileSelect').val();
                } else if (type == 'MessageType') {
                    parameter = control.element('_MessageTypeSelect').val();
                }
                if (!parameter && !optionalParameter) {
                    control.element('_Param').focus();
                    return;
                }
                control.addSpecificItem(type, control.element('_OperatorSelect').val(), parameter, optionalParameter);
                control.hideForm();
            },

            addSpecificItem: function (match, operator, parameter, optionalParameter) {
                var value = [match, operator, parameter || ''].concat(optionalParameter ? [optionalParameter] : []).join('--');
                var option = $('<option/>').val(value).text(value).appendTo(control.element('_Select'));
                var label = function (select, value) {
                    var selected = control.element(select).find('option').filter(function () { return this.value == value; });
                    return selected.length ? selected.text() : value;
                };
                var text = label('_TypeSelect', match) + ' ' + label('_OperatorSelect', operator) + ' ' + (parameter || '') + (optionalParameter && match != 'TimeProfile' ? ' ' + optionalParameter : '');
                var remove = $('#delImgContainer').children().clone().css('cursor', 'pointer').attr('title', 'Delete');
                var row = $('<tr/>').append($('<td/>').text(text), $('<td/>').append(remove));
                remove.click(function () {
                    option.remove();
                    row.remove();
                });
                control.element().find('table.conditionList').append(row);
            }
        };
        DialplanSelectControlHelper.controls[id] = control;
        return control;
    },

    getControl: function (id) {
        return DialplanSelectControlHelper.controls[id];
    }
};

// The rule editor's buttons (RuleEditor/Row): the editor's fields go to SaveRule, which answers
// { Error: 0 } when the rule is saved, or 1 with the fields at fault.
var DialplanFormHelper = {
    submit: function (isAjaxRequest) {
        $('#conditions_Select option, #modifiers_Select option').prop('selected', true);
        var result = $('#saveRuleResultDiv').empty();
        $('tr.editInputRow :input').removeClass('error');
        $.post('/Dialplan/SaveRule', $('tr.editInputRow :input').serialize(), function (data) {
            if (data.Error == 0) {
                DialplanFormHelper.cancel(isAjaxRequest);
                return;
            }
            if (!data.ValidationErrors) {
                result.text('The rule could not be saved.');
                return;
            }
            $.each(data.ValidationErrors, function (i, error) {
                $('tr.editInputRow [name=' + error.InputID + ']').addClass('error');
                result.append($('<div/>').text(error.InputID + ': ' + error.ErrorMessage));
            });
        });
    },

    deleteRule: function () {
        var id = $('tr.editInputRow input[name=ID]').val();
        if (!id || !confirm('Do you want to delete this rule?')) {
            return;
        }
        $.post('/Dialplan/DeleteRule', { ruleID: id }, function (data) {
            if (data.IsError) {
                $('#saveRuleResultDiv').text(data.Response);
                return;
            }
            DialplanFormHelper.cancel(false);
        });
    },

    // Back to the rules: the list page itself, or, for an editor loaded into a page, that page again.
    cancel: function (isAjaxRequest) {
        if (isAjaxRequest) {
            location.reload();
        } else {
            location.href = '/Dialplan/Index';
        }
    }
};
