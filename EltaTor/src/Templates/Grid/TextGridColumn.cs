namespace EltaTor.Templates.Grid
{
    /// <summary>
    /// Column that shows the bound property as text.
    /// </summary>
    public class TextGridColumn : BasicGridColumn
    {
        public TextGridColumn(string name) : base(name) { }

        public TextGridColumn(string name, string propertyName) : base(name, propertyName) { }
    }
}
