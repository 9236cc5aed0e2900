/*
 * Pairs a category model with the name of the template that renders it and an optional title,
 * which defaults to an empty string.
 */
namespace EltaTor.Templates.Details
{
    public class DetailsCategory
    {
        public string Title { get; set; }
        public string TemplateName { get; set; }
        public IDetailsCategoryModel Model { get; set; }

        public DetailsCategory(string templateName, IDetailsCategoryModel model) : this("", templateName, model) { }

        public DetailsCategory(string title, string templateName, IDetailsCategoryModel model)
        {
            Title = title;
            TemplateName = templateName;
            Model = model;
        }
    }
}
