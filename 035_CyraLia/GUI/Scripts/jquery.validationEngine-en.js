// The English texts of the form validation (jquery.validationEngine.js): the rules the pages name.
(function ($) {
    $.validationEngineLanguage = {
        allRules: {
            required: { alertText: '* This field is required' }
        }
    };
})(jQuery);
