/*
 * Lists the HTTP content types: plain text, XML and URL-encoded form.
 */
namespace GarmeNia.Http
{
    public enum ContentTypes
    {
        Plain,
        XML,
        WWWFormUrlencoded
    }
}
