// Stand-in for the jQuery Validation Engine plugin's English texts (jquery.validationEngine-en.js; the plugin is not
// served): the rules the pages name, copied into the site's Scripts by CyraLia.csproj.
(function ($) {
    $.validationEngineLanguage = {
        allRules: {
            required: { alertText: '* This field is required' }
        }
    };
})(jQuery);
