using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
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
    /// <summary>The grid page's search box, Delete button and pager links, posted with the field names the site's grid and list views give them.</summary>
    public class GridPageTests
    {
        public class NameFilters : GridFilterProperties
        {
            public string General { get; set; }
        }

        public class NamesGrid : GenericGridController<NameFilters>
        {
            public string[] Deleted;
            protected override GridPageModelData CreatePageModel(string gridId) { return new GridPageModelData(); }
            protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions() { return new[] { new TextGridColumn("ID") }; }
            protected override GridDisplayProperties CreateDisplayProperties(NameFilters filters) { return new GridDisplayProperties { HeaderText = "Names", CanCheckItems = true }; }
            protected override void OnDeleteItems(NameFilters filters, string[] ids, bool removeRules) { Deleted = ids; }

            protected override List<IGridControlItem> OnUpdateItems(string gridId, NameFilters filters, out int rowCount)
            {
                var rows = new[] { "alice", "bob", "carol" }.Where(n => string.IsNullOrEmpty(filters.General) || n.Contains(filters.General));
                rowCount = rows.Count();
                return rows.Select(n => (IGridControlItem)new Row { ID = n }).ToList();
            }
        }

        /// <summary>The numbers 100 to 999, searched by General, sorted by OrderBy and OrderDirection, paged.</summary>
        public class NumbersGrid : GenericGridController<NameFilters>
        {
            protected override GridPageModelData CreatePageModel(string gridId) { return new GridPageModelData(); }
            protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions() { return new[] { new TextGridColumn("ID") }; }
            protected override GridDisplayProperties CreateDisplayProperties(NameFilters filters) { return new GridDisplayProperties { HeaderText = "Numbers" }; }
            protected override void OnDeleteItems(NameFilters filters, string[] ids, bool removeRules) { }

            protected override List<IGridControlItem> OnUpdateItems(string gridId, NameFilters filters, out int rowCount)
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

        /// <summary>A browser request: method, query string and an url-encoded form body.</summary>
        private class BrowserRequest : SimpleWorkerRequest
        {
            private readonly string method;
            private readonly byte[] body;

            public BrowserRequest(string path, string method, string query, string form)
                : base("/", Path.GetTempPath(), path, query, TextWriter.Null)
            {
                this.method = method;
                body = Encoding.UTF8.GetBytes(form);
            }

            public override string GetHttpVerbName() { return method; }
            public override byte[] GetPreloadedEntityBody() { return body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }

            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderContentType) return "application/x-www-form-urlencoded";
                if (index == HeaderContentLength) return body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }
        }

        private static string FieldIn(string view, string pattern)
        {
            return Regex.Match(File.ReadAllText(Path.Combine("Grid", view)), pattern).Groups[1].Value;
        }

        private static ActionResult Send(Controller grid, string action, string method, string query, string form)
        {
            var http = new HttpContextWrapper(new HttpContext(new BrowserRequest("Names/" + action, method, query, form)));
            var route = new RouteData();
            route.Values["controller"] = "Names";
            route.Values["action"] = action;
            grid.ControllerContext = new ControllerContext(http, route, grid);
            var invoker = new Invoker();
            Assert.True(invoker.InvokeAction(grid.ControllerContext, action));
            return invoker.Result;
        }

        [Fact]
        public void SearchBoxTextFiltersTheRows()
        {
            string search = FieldIn("Header.cshtml", "<input type=\"text\" name=\"(\\w+)\"");

            var page = (ListViewModel)((ViewResult)Send(new NamesGrid(), "Index", "GET", search + "=ar&postAction=search", "")).Model;

            Assert.Equal(new[] { "carol" }, page.ListView.Items.Select(i => i.ID));
        }

        [Fact]
        public void DeleteButtonDeletesTheCheckedRows()
        {
            string action = FieldIn("Body.cshtml", "<form method=\"post\" action=\"/@[^/]+/(\\w+)\"");
            string check = FieldIn("ItemTemplate.cshtml", "<input type=\"checkbox\" name=\"(\\w+)\"");
            var grid = new NamesGrid();

            Send(grid, action, "POST", "", check + "=alice&" + check + "=carol");

            Assert.Equal(new[] { "alice", "carol" }, grid.Deleted);
        }

        // Page 2 of a search for "20" sorted by ID descending: the pager's link carries each value it names as the
        // page it is on holds it, the page index its own.
        [Fact]
        public void APageLinkKeepsTheSortAndTheSearch()
        {
            var filters = ((ListViewModel)((ViewResult)Send(new NumbersGrid(), "Index", "GET", "General=20&postAction=search&OrderBy=ID&OrderDirection=Descending&ItemsPerPage=5", "")).Model).ListView.GridFilters;
            string link = Regex.Match(File.ReadAllText(Path.Combine("ListView", "Pager.cshtml")), "<a href=\"/@controller/Index\\?([^\"]+)\"").Groups[1].Value;
            var next = HttpUtility.ParseQueryString("");
            foreach (Match name in Regex.Matches(link, "(\\w+)=@"))
                next[name.Groups[1].Value] = name.Groups[1].Value == "PageIndex" ? "1" : System.Convert.ToString(filters.GetType().GetProperty(name.Groups[1].Value).GetValue(filters, null));

            var page = (ListViewModel)((ViewResult)Send(new NumbersGrid(), "Index", "GET", next.ToString(), "")).Model;

            Assert.Equal(new[] { "420", "320", "220", "209", "208" }, page.ListView.Items.Select(i => i.ID));
        }
    }
}
