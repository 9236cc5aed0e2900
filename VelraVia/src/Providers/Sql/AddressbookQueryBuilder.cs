/*
 * Assembles SELECT and COUNT statements around a caller-supplied base query, wrapped as a derived
 * table named AddressBook. Conditions are added by chaining the Like and Eq methods, which accept
 * only columns given to the constructor, compared without regard to case, and record one
 * QueryParam per placeholder in the order the placeholders appear. Pagination must be set before
 * GetSelectQuery and becomes LIMIT on MySQL or a ROW_NUMBER window on SQL Server. Both query
 * methods give null when text searches were requested but none of their columns exist.
 */
using System.Collections.Generic;
using System.Text;
using GarmeNia.Database;

namespace VelraVia.Providers.Sql
{
    class AddressbookQueryBuilder
    {
        private readonly SqlLanguage language;
        private readonly DataSourceType dataSource;

        /// <summary>
        /// False until the first condition is written, so the first condition gets no leading
        /// operator.
        /// </summary>
        private bool hasElement = false;
        /// <summary>
        /// Counts Like calls and those that hit an available column, for SelectionValid to compare;
        /// Eq calls are not counted as searched.
        /// </summary>
        private int searchedFiltersNumber = 0;
        private int foundFiltersNumber = 0;
        private StringBuilder selectionConditions = new StringBuilder();
        private List<string> availableColumns;
        /// <summary>
        /// Order matches placeholder order in selectionConditions, which matters for OleDb and Odbc
        /// where placeholders are bare ? bound by position.
        /// </summary>
        private List<QueryParam> parameters;

        private int pageNumber;
        private int rowsPerPage;
        private bool ascendingOrder;

        public AddressbookQueryBuilder(SqlLanguage language, DataSourceType dataSource, string[] columns, bool ascendingOrder = true)
        {
            parameters = new List<QueryParam>(16);
            this.language = language;
            this.dataSource = dataSource;
            this.ascendingOrder = ascendingOrder;

            availableColumns = new List<string>();
            foreach (string column in columns)
            {
                availableColumns.Add(column.ToLowerInvariant());
            }
        }

        public List<QueryParam> QueryParams
        {
            get { return parameters; }
        }

        /// <summary>
        /// Operators are appended without parentheses, so mixing follows SQL precedence:
        /// OrLike(a).AndLike(b).OrLike(c) reads as (a AND b) OR c. The value is wrapped in % so it
        /// matches anywhere in the column.
        /// </summary>
        public AddressbookQueryBuilder OrLike(string column, string likeValue)
        {
            searchedFiltersNumber++;
            if (!ColumnAvailable(column))
            {
                return this;
            }

            AddOperator("OR");
            AddLike(column, likeValue);
            return this;
        }

        public AddressbookQueryBuilder AndLike(string column, string likeValue)
        {
            searchedFiltersNumber++;
            if (!ColumnAvailable(column))
            {
                return this;
            }

            AddOperator("AND");
            AddLike(column, likeValue);
            return this;
        }

        public AddressbookQueryBuilder OrEq(string column, string value)
        {
            if (!ColumnAvailable(column))
            {
                return this;
            }

            AddOperator("OR");
            AddEq(column, value);
            return this;
        }

        public AddressbookQueryBuilder AndEq(string column, string value)
        {
            if (!ColumnAvailable(column))
            {
                return this;
            }

            AddOperator("AND");
            AddEq(column, value);
            return this;
        }

        public string GetSelectQuery(string queryTemplate)
        {
            if (!SelectionValid())
            {
                return null;
            }
            // Example: page 2 of 25 rows gives LIMIT 50, 25 here and RowNum BETWEEN 51 AND 75
            // below; rowsPerPage 0, the value when Pagination is not called, or any other language
            // returns all matching rows.
            if (language == SqlLanguage.MySql && rowsPerPage > 0)
            {
                return string.Format("SELECT * FROM ({0}) as AddressBook {1} {2} LIMIT {3}, {4}",
                    queryTemplate, Selection(), OrderBy(), rowsPerPage * pageNumber, rowsPerPage);
            }
            if (language == SqlLanguage.MsSql && rowsPerPage > 0)
            {
                // ROW_NUMBER uses the same ORDER BY, so pages follow first name then last name.
                return string.Format("SELECT * FROM (SELECT *, ROW_NUMBER() OVER ({0}) AS RowNum FROM ({1}) as AddressBook {2}) AS NumberedAddressBook WHERE NumberedAddressBook.RowNum BETWEEN {3} AND {4}",
                    OrderBy(), queryTemplate, Selection(), rowsPerPage * pageNumber + 1, rowsPerPage * pageNumber + rowsPerPage);
            }
            return string.Format("SELECT * FROM ({0}) as AddressBook {1} {2}", queryTemplate, Selection(), OrderBy());
        }

        public string GetCountQuery(string queryTemplate)
        {
            if (!SelectionValid())
            {
                return null;
            }

            // Uses the same conditions without ordering or paging, giving the total for the
            // filter.
            return string.Format("SELECT COUNT(*) FROM ({0}) AS AddressBook {1}", queryTemplate, Selection());
        }

        private string Selection()
        {
            string selection = "";
            if (!string.IsNullOrEmpty(selectionConditions.ToString()))
            {
                selection = "WHERE " + selectionConditions.ToString();
            }
            return selection;
        }

        private void AddLike(string column, string likeValue)
        {
            foundFiltersNumber++;
            parameters.Add(new QueryParam(column, "%" + likeValue + "%"));
            selectionConditions.AppendFormat("AddressBook.{0} LIKE {1}", column, ConvertParameter(column));
        }

        private void AddEq(string column, string value)
        {
            foundFiltersNumber++;
            parameters.Add(new QueryParam(column, value));
            selectionConditions.AppendFormat("AddressBook.{0}={1}", column, ConvertParameter(column));
        }

        private string ConvertParameter(string column)
        {
            switch (dataSource)
            {
                case DataSourceType.OleDb:
                case DataSourceType.Odbc:
                    return "?";
                default:
                    // Other data sources get named parameters built from the column as passed,
                    // e.g. @FirstName.
                    return "@" + column;
            }
        }

        private void AddOperator(string op)
        {
            if (!hasElement)
            {
                hasElement = true;
                return;
            }
            selectionConditions.AppendFormat(" {0} ", op);
        }

        private bool ColumnAvailable(string columnName)
        {
            return availableColumns.Contains(columnName.ToLowerInvariant());
        }

        private string OrderBy()
        {
            return string.Format("ORDER BY AddressBook.FirstName {0}, AddressBook.LastName {0}", ascendingOrder ? "ASC" : "DESC");
        }

        public AddressbookQueryBuilder Pagination(int pageNumber, int rowsPerPage)
        {
            this.pageNumber = pageNumber;
            this.rowsPerPage = rowsPerPage;
            return this;
        }

        /// <summary>
        /// A search whose Like columns are all unavailable gives null rather than a query with no
        /// WHERE clause that would return every row.
        /// </summary>
        private bool SelectionValid()
        {
            if (searchedFiltersNumber > 0 && foundFiltersNumber == 0)
            {
                return false;
            }

            return true;
        }
    }
}
