/*
 * Lists the two supported HTTP methods, GET and POST.
 */
namespace GarmeNia.Http
{
    public enum HttpMethodType
    {
        GET,
        POST
    }
}
