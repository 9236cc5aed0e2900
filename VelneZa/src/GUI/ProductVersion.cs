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
