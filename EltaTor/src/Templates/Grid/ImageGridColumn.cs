namespace EltaTor.Templates.Grid
{
    /// <summary>
    /// Column that shows the bound property as an image URL.
    /// </summary>
    public class ImageGridColumn : BasicGridColumn
    {
        public ImageGridColumn(string name) : base(name) { }

        public ImageGridColumn(string name, string propertyName) : base(name, propertyName) { }
    }
}
