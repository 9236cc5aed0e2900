/*
 * Holds the fixed description texts shown for the webphone and operator console extensions, each
 * in a long and a short form. The short webphone text is the long text's first sentence, while the
 * operator console's short text is reworded. Because they are const, their values are compiled
 * into each place that uses them.
 */
namespace VelneZa.GUI
{
    static class Descriptions
    {
        public const string WebphoneLongDescription =
            "Add click to call, chat, voice and video call functionality to your website to enable your website visitors to contact your directly. All you have to do is setup this connection and copy a small javascript code into your websites.";
        public const string WebphoneShortDescription =
            "Add click to call, chat, voice and video call functionality to your website to enable your website visitors to contact your directly.";
        public const string OperatorConsoleDescription =
            "Create a HTML5/Javascript webphone extension. It allows you to make phone calls directly from a webbrowser. The HTML user interface and the functionality can be customized according to your needs.";
        public const string OperatorConsoleShortDescription =
            "Create a HTML5/javascript webphone extension, and use your browser to make phone calls.";
    }
}
