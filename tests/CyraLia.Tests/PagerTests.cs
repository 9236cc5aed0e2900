using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.Routing;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Listview;
using Xunit;

namespace CyraLia.Tests
{
    /// <summary>The list pages' pager links, followed with the query names the site's pager view gives them.</summary>
    public class PagerTests
    {
        public class NumberFilters : GridFilterProperties
        {
            public string General { get; set; }
        }

        /// <summary>The numbers 100 to 999, searched by General, sorted by OrderBy and OrderDirection, paged.</summary>
        public class NumbersGrid : GenericGridController<NumberFilters>
        {
            protected override GridPageModelData CreatePageModel(string gridId) { return new GridPageModelData(); }
            protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions() { return new[] { new TextGridColumn("ID") }; }
            protected override GridDisplayProperties CreateDisplayProperties(NumberFilters filters) { return new GridDisplayProperties { HeaderText = "Numbers" }; }
            protected override void OnDeleteItems(NumberFilters filters, string[] ids, bool removeRules) { }

            protected override List<IGridControlItem> OnUpdateItems(string gridId, NumberFilters filters, out int rowCount)
            {
                var rows = Enumerable.Range(100, 900).Select(n => n.ToString()).Where(n => string.IsNullOrEmpty(filters.General) || n.Contains(filters.General));
                if (filters.OrderBy == "ID") rows = filters.OrderDirection == OrderDirection.Descending ? rows.OrderByDescending(n => n) : rows.OrderBy(n => n);
                rowCount = rows.Count();
                return rows.Skip(filters.PageIndex * filters.ItemsPerPage).Take(filters.ItemsPerPage).Select(n => (IGridControlItem)new Row { ID = n }).ToList();
            }
        }

        public class Row : IGridControlItem
        {
            public string ID { get; set; }
        }

        /// <summary>Keeps the action's result instead of rendering it.</summary>
        private class Invoker : ControllerActionInvoker
        {
            public ActionResult Result;
            protected override void InvokeActionResult(ControllerContext context, ActionResult result) { Result = result; }
        }

        private static ListViewModel Get(string query)
        {
            var grid = new NumbersGrid();
            var http = new HttpContextWrapper(new HttpContext(new SimpleWorkerRequest("/", Path.GetTempPath(), "Numbers/Index", query, TextWriter.Null)));
            var route = new RouteData();
            route.Values["controller"] = "Numbers";
            route.Values["action"] = "Index";
            grid.ControllerContext = new ControllerContext(http, route, grid);
            var invoker = new Invoker();
            Assert.True(invoker.InvokeAction(grid.ControllerContext, "Index"));
            return (ListViewModel)((ViewResult)invoker.Result).Model;
        }

        // Page 2 of a search for "20" sorted by ID descending: the pager's link carries each value it names as the
        // page it is on holds it, the page index its own.
        [Fact]
        public void APageLinkKeepsTheSortAndTheSearch()
        {
            var filters = Get("General=20&postAction=search&OrderBy=ID&OrderDirection=Descending&ItemsPerPage=5").ListView.GridFilters;
            string link = Regex.Match(File.ReadAllText(Path.Combine("ListView", "Pager.cshtml")), "<a href=\"/@controller/Index\\?([^\"]+)\"").Groups[1].Value;
            var next = HttpUtility.ParseQueryString("");
            foreach (Match name in Regex.Matches(link, "(\\w+)=@"))
                next[name.Groups[1].Value] = name.Groups[1].Value == "PageIndex" ? "1" : System.Convert.ToString(filters.GetType().GetProperty(name.Groups[1].Value).GetValue(filters, null));

            var page = Get(next.ToString());

            Assert.Equal(new[] { "420", "320", "220", "209", "208" }, page.ListView.Items.Select(i => i.ID));
        }
    }
}
