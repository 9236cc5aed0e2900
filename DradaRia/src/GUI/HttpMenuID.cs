/*
 * Holds the constant identifier string for the HTTP API menu entry.
 */
namespace DradaRia.GUI
{
    public class HttpMenuID
    {
        public const string HTTPAPI = "{167ABB2B-62C2-4F76-AA2E-624D99720C57}";
    }
}
