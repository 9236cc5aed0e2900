namespace DradaRia
{
    public interface IHttpService
    {
        string GetAPIVersion();
    }
}
