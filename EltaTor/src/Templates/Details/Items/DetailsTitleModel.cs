/*
 * Category model with an image, a main title and a title, all initially null.
 */
namespace EltaTor.Templates.Details.Items
{
    public class DetailsTitleModel : IDetailsCategoryModel
    {
        public string Image { get; set; }
        public string MainTitle { get; set; }
        public string Title { get; set; }
    }
}
