// The Edit link of the line's message template grid (MessageTemplateGridDisplayItem): the template's
// editor (GetTemplateDetails) in a dialog, whose Save posts it to SaveTemplate for the page's line
// (the grid's id, /MessageTemplateGrid/Index?id=<line>).
var TemplateHelper = {
    extensionId: function () {
        var match = /[?&]id=([^&]*)/.exec(location.search);
        return match ? decodeURIComponent(match[1].replace(/\+/g, ' ')) : location.pathname.split('/')[3];
    },

    getTemplateDetails: function (templateId) {
        $.post('/MessageTemplateGrid/GetTemplateDetails', { extensionId: TemplateHelper.extensionId(), templateId: templateId }, function (html) {
            $('<div />').html(html).dialog({
                modal: true,
                width: 600,
                title: 'Edit message template',
                close: function () { $(this).remove(); },
                buttons: {
                    Save: function () { TemplateHelper.saveTemplate($(this)); },
                    Cancel: function () { $(this).dialog('close'); }
                }
            });
        });
    },

    saveTemplate: function (dialog) {
        $.post('/MessageTemplateGrid/SaveTemplate', dialog.find('#messageTemplateForm').serialize(), function () {
            dialog.dialog('close');
        }, 'json');
    }
};
