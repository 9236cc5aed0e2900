/*
 * Attribute on model properties that lists the HTML attributes and client-side behaviour of the
 * generated input. HtmlGeneratorExtension.GenerateHtmlAttributes writes out every non-null public
 * field as a lowercase attribute. The properties are read only where code asks for them by name,
 * as with the DisableEntityIf pair.
 */
namespace EltaTor.ConfigGenerator.Attributes
{
    public class HtmlAttribute : System.Attribute
    {
        /// <summary>
        /// When empty, GenerateHtmlAttributes writes id_ plus the property name back into this
        /// field.
        /// </summary>
        public string Id;
        public string Style;
        public string Disabled;
        public string Readonly;
        public string OnClick;
        public string OnKeyUp;
        public string OnKeyDown;
        public string OnKeyPress;
        public string OnChange;
        /// <summary>
        /// A value containing a semicolon is used as given; otherwise it is taken as a property
        /// name and prefixed with id_.
        /// </summary>
        public string DisableEntityIfTrue { get; set; }
        public string DisableEntityIfFalse { get; set; }
        public string CustomView { get; set; }
        public string AdditionalTextBoxFor { get; set; }
        public string AdditionalRangeFor { get; set; }
        public string AdditionalComboboxFor { get; set; }
        public string AdditionalImageFor { get; set; }
        public string AdditionalUploadFor { get; set; }
        public string SameAsProperty { get; set; }
        public string IncludeJavascript { get; set; }
        public string SelectedPropertyName { get; set; }
        public string Title { get; set; }
    }
}
