namespace EltaTor.Templates.Grid
{
    /// <summary>
    /// Column that shows the bound ActionLink property as a link.
    /// </summary>
    public class LinkGridColumn : BasicGridColumn
    {
        public LinkGridColumn(string name) : base(name) { }

        public LinkGridColumn(string name, string propertyName) : base(name, propertyName) { }
    }
}
