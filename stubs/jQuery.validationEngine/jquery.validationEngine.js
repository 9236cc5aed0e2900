// Stand-in for the jQuery Validation Engine plugin (jquery.validationEngine.js), which neither npm nor NuGet serves:
// written from the calls the webphone login form (WebphoneExtension) makes, and copied into the site's Scripts by
// CyraLia.csproj. A field whose class names validate[required] must not be empty. $(form).validationEngine() clears the form's prompts;
// $(form).validationEngine('validate') shows a prompt beside each empty field and says whether none is.
(function ($) {
    $.fn.validationEngine = function (method) {
        var form = this;
        form.find('.formError').remove();
        if (method != 'validate') {
            return form;
        }
        var valid = true;
        form.find('[class*="validate[required]"]').each(function () {
            var field = $(this);
            if ($.trim(field.val()) == '') {
                valid = false;
                $('<div class="formError" />').text($.validationEngineLanguage.allRules.required.alertText).insertAfter(field);
            }
        });
        return valid;
    };
})(jQuery);
