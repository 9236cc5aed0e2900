/*
 * Extends TextGridColumn with a ColumnName set at construction, separate from the display name and
 * the property name.
 */
namespace EltaTor.Templates.Grid
{
    public class SQLGridColumn : TextGridColumn
    {
        public string ColumnName { get; set; }

        public SQLGridColumn(string name, string propertyname, string columnName)
            : base(name, propertyname)
        {
            ColumnName = columnName;
        }
    }
}
