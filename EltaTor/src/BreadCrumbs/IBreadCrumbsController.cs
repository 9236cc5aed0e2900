namespace EltaTor.BreadCrumbs
{
    /// <summary>
    /// Marks a controller whose [BreadCrumbs] methods are read into the sitemap.
    /// </summary>
    public interface IBreadCrumbsController
    {
    }
}
