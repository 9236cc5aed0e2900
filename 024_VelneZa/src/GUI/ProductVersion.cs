// Added (missing in the first commit): the version that the webphone pages append to their script and style links.
namespace VelneZa.GUI
{
    public static class ProductVersion
    {
        public static string GetJSCssVersion()
        {
            return typeof(ProductVersion).Assembly.GetName().Version.ToString();
        }
    }
}
