/*
 * Category model that carries one block of text for a details category.
 */
namespace EltaTor.Templates.Details.Items
{
    public class InformationModel : IDetailsCategoryModel
    {
        public string Text { get; set; }
    }
}
