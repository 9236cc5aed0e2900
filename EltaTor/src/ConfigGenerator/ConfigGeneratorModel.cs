/*
 * Bundles one reflected model property with the element id and a prebuilt HTML attribute string
 * used to render it, and optionally the model instance it came from.
 */
namespace EltaTor.ConfigGenerator
{
    using System.Reflection;

    public class ConfigGeneratorModel
    {
        public PropertyInfo property { get; set; }

        public string id { get; set; }

        public string htmlAttributes { get; set; }

        public object OriginalModel { get; set; }

        public ConfigGeneratorModel(PropertyInfo prop, string id, string htmlAttributes, object originalModel)
        {
            property = prop;
            this.id = id;
            this.htmlAttributes = htmlAttributes;
            this.OriginalModel = originalModel;
        }

        public ConfigGeneratorModel(PropertyInfo prop, string id, string htmlAttributes)
        {
            property = prop;
            this.id = id;
            this.htmlAttributes = htmlAttributes;
        }

        /// <summary>
        /// This constructor and the three-argument one leave OriginalModel null, and this one also
        /// leaves htmlAttributes null rather than an empty string.
        /// </summary>
        public ConfigGeneratorModel(PropertyInfo prop, string id)
        {
            property = prop;
            this.id = id;
        }
    }
}
