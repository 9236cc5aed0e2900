// The SIP header mapping editors of the VoIP provider and PSTN forms (SIPMapping.cshtml) and the
// provider template picker. A mapping posts as its hidden field: one "Header;Property;Value" a line,
// which the form's controller reads (GetProviderMapping).
var voipMapper = {
    // The form's controller: /VoIPProviderConfigGenerator or /PSTNConfigGenerator.
    controllerUrl: function () {
        return $('#configForm').attr('action').replace(/\/Receive$/, '');
    },

    mapping: function (mappingId) {
        return $(document.getElementById(mappingId));
    },

    // The template's connection settings and mappings fill the form.
    providerTemplateChanged: function () {
        var providerName = $('#VoipProviders').val();
        if (!providerName) {
            return;
        }
        $.post(voipMapper.controllerUrl() + '/GetProviderConfiguration', { providerName: providerName }, function (conf) {
            if (!conf) {
                return;
            }
            // A template without a domain or proxy leaves those as typed.
            if (conf.Domain) {
                $('#Domain').val(conf.Domain);
            }
            if (conf.OutboundProxy) {
                $('#ProxyAddr').val(conf.OutboundProxy);
            }
            $('#RemotePort').val(conf.RemotePort);
            $('#LocalPort').val(conf.LocalPort);
            voipMapper.fillMappings('mapping_OutboundParameterMapping', conf.OutboundParameterMapping);
            voipMapper.fillMappings('mapping_InboundParameterMapping', conf.InboundParameterMapping);
        }, 'json');
    },

    fillMappings: function (mappingId, mappingConfig) {
        var mapping = voipMapper.mapping(mappingId);
        mapping.find('.mappingTable tbody tr').remove();
        $.each(mappingConfig && mappingConfig.Mappings || [], function (i, item) {
            voipMapper.setRow(mappingId, item.HeaderDisplayValue, item.HeaderDisplayName, item.PropertyDisplayValue, item.PropertyDisplayName, item.CustomValue);
        });
        voipMapper.store(mappingId);
    },

    // The VoIP properties offered are those the SIP field takes (GetFieldMapping) of the ones this
    // mapping's direction offers; a field that names none (no AssignableProperties) takes them all.
    onSipFieldChanged: function (mappingId) {
        var mapping = voipMapper.mapping(mappingId);
        var select = mapping.find('select.voipProperty');
        if (!select.data('all')) {
            select.data('all', select.find('option').map(function () { return { value: this.value, text: $(this).text() }; }).get());
        }
        var current = select.val();
        return $.post(voipMapper.controllerUrl() + '/GetFieldMapping', { sipfield: mapping.find('select.sipField').val() }, function (properties) {
            select.empty();
            $.each(select.data('all'), function (i, option) {
                if ($.isEmptyObject(properties) || properties[option.value] !== undefined) {
                    $('<option />').val(option.value).text(option.text).appendTo(select);
                }
            });
            if (current && select.find('option[value="' + current + '"]').length) {
                select.val(current);
            }
            voipMapper.onVoipPropertyChanged(mappingId);
        }, 'json');
    },

    // A custom value is typed only for the CustomValue property.
    onVoipPropertyChanged: function (mappingId) {
        var mapping = voipMapper.mapping(mappingId);
        var custom = mapping.find('select.voipProperty').val() == 'CustomValue';
        mapping.find('.selects input[type=text]').toggleClass('hidden', !custom).toggle(custom);
    },

    // Adds the chosen SIP field's mapping, or updates it when the field has one already.
    addNewMap: function (mappingId) {
        var mapping = voipMapper.mapping(mappingId);
        var header = mapping.find('select.sipField option:selected');
        var property = mapping.find('select.voipProperty option:selected');
        if (!header.length || !property.length) {
            return;
        }
        var customValue = property.val() == 'CustomValue' ? mapping.find('.selects input[type=text]').val() : '';
        voipMapper.setRow(mappingId, header.val(), header.text(), property.val(), property.text(), customValue);
        voipMapper.store(mappingId);
    },

    setRow: function (mappingId, header, headerText, property, propertyText, customValue) {
        var rowId = mappingId + '_' + header;
        var row = $(document.getElementById(rowId));
        if (!row.length) {
            var select = "voipMapper.selectMap('" + mappingId + "', '" + rowId + "')";
            row = $('<tr class="row" />').attr('id', rowId);
            for (var i = 0; i < 3; i++) {
                $('<td />').attr('onclick', select).appendTo(row);
            }
            $('<td />').append($('<a>Edit</a>').attr('href', 'javascript: ' + select + ';'), ' &nbsp; ',
                $('<a>Delete</a>').attr('href', "javascript: voipMapper.deleteMap('" + mappingId + "', '" + rowId + "');")).appendTo(row);
            row.appendTo(voipMapper.mapping(mappingId).find('.mappingTable tbody'));
        }
        var cells = row.children('td');
        cells.eq(0).attr('data-value', header).text(headerText);
        cells.eq(1).attr('data-value', property).text(propertyText);
        cells.eq(2).attr('data-value', customValue || '').text(customValue || '');
    },

    // The row's mapping goes into the controls, to be changed by Add/Update.
    selectMap: function (mappingId, rowId) {
        var mapping = voipMapper.mapping(mappingId);
        var cells = $(document.getElementById(rowId)).children('td');
        mapping.find('tr.row').removeClass('selected');
        $(document.getElementById(rowId)).addClass('selected');
        mapping.find('select.sipField').val(cells.eq(0).attr('data-value'));
        mapping.find('.selects input[type=text]').val(cells.eq(2).attr('data-value'));
        voipMapper.onSipFieldChanged(mappingId).done(function () {
            mapping.find('select.voipProperty').val(cells.eq(1).attr('data-value'));
            voipMapper.onVoipPropertyChanged(mappingId);
        });
    },

    deleteMap: function (mappingId, rowId) {
        $(document.getElementById(rowId)).remove();
        voipMapper.store(mappingId);
    },

    store: function (mappingId) {
        var mapping = voipMapper.mapping(mappingId);
        var lines = mapping.find('.mappingTable tbody tr').map(function () {
            return $(this).children('td').slice(0, 3).map(function () { return $(this).attr('data-value'); }).get().join(';');
        }).get();
        mapping.children('input[type=hidden]').val(lines.join('\n'));
    }
};

function showPassword(id) {
    var input = document.getElementById(id);
    input.type = input.type == 'password' ? 'text' : 'password';
}

$(function () {
    // The mappings the page came with post back unchanged unless they are edited.
    $('.mapping').each(function () {
        voipMapper.store(this.id);
        voipMapper.onSipFieldChanged(this.id);
    });
    // The picker carries its OnChange only where the form draws it. Unless a template was chosen, it
    // starts on none, so that any template can be picked.
    var picker = $('#VoipProviders');
    if (!picker.find('option[selected]').length) {
        picker.prepend('<option value="" selected="selected"></option>').val('');
    }
    if (!picker.attr('onchange')) {
        picker.on('change', voipMapper.providerTemplateChanged);
    }
});
