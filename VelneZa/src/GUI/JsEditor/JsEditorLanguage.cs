/*
 * Lists the languages the script editor supports; Javascript is the only one.
 */
namespace VelneZa.GUI.JsEditor
{
    public enum JsEditorLanguage
    {
        Javascript
    }
}
