namespace EltaTor.Templates.Details
{
    /// <summary>
    /// Model of one panel (category) of a detail page.
    /// </summary>
    public interface IDetailsCategoryModel
    {
    }
}
