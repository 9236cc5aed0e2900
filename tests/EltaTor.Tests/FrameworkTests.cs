using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using EltaTor.BreadCrumbs;
using EltaTor.ConfigGenerator;
using EltaTor.Templates.Grid;
using EltaTor.Templates.Grid.Data;
using EltaTor.Templates.Listview;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Xunit;

namespace EltaTor.Tests
{
    public class PortConfig
    {
        public string Name { get; set; }
        public int Port { get; set; }
        public bool Secure { get; set; }
        public SearchMode Mode { get; set; }
        public int Timeout { get; set; }
    }

    public class QueueConfig
    {
        public int? MaxCallers { get; set; }
        public SearchMode? Mode { get; set; }
    }

    public class FrameworkTests
    {
        // A posted config form: values are trimmed and converted to the property types; a value
        // that does not convert is not dropped silently.
        [Fact]
        public void PostedFormBecomesConfigObject()
        {
            var form = new FormCollection(new NameValueCollection
            {
                { "Name", " PBX " }, { "Port", "7777" }, { "Secure", "true" }, { "Mode", "Strict" }, { "Timeout", "soon" }
            });

            Assert.Throws<System.FormatException>(() => form.GetObjectFromReceivedData<PortConfig>());
            form.Remove("Timeout");
            var config = form.GetObjectFromReceivedData<PortConfig>();

            Assert.Equal("PBX", config.Name);
            Assert.Equal(7777, config.Port);
            Assert.True(config.Secure);
            Assert.Equal(SearchMode.Strict, config.Mode);
            Assert.Equal(0, config.Timeout);
        }

        // A field the form may leave empty is a nullable property; a posted value fills it.
        [Fact]
        public void PostedValueFillsANullableProperty()
        {
            var form = new FormCollection(new NameValueCollection { { "MaxCallers", "12" }, { "Mode", "Strict" } });

            var config = form.GetObjectFromReceivedData<QueueConfig>();

            Assert.Equal(12, config.MaxCallers);
            Assert.Equal(SearchMode.Strict, config.Mode);
        }

        class Row : IGridControlItem
        {
            public string ID { get; set; }
        }

        class NumbersGrid : GridController
        {
            public GridFilterProperties Seen;
            protected override GridPageModelData CreatePageModel(string gridId) { return new GridPageModelData(); }
            protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions() { return new[] { new TextGridColumn("ID") }; }
            protected override GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters) { return new GridDisplayProperties { HeaderText = "All numbers" }; }
            protected override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool isRemoveRules) { }

            // Pages and sorts the way the plugin grids do: Ascending/Descending from the filters.
            protected override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties p, out int rowCount)
            {
                Seen = p;
                var all = Enumerable.Range(1, 101).Select(i => i.ToString("000"));
                all = p.OrderDirection == OrderDirection.Ascending ? all.OrderBy(s => s) : all.OrderByDescending(s => s);
                rowCount = 101;
                return all.Skip(p.PageIndex * p.ItemsPerPage).Take(p.ItemsPerPage).Select(s => (IGridControlItem)new Row { ID = s }).ToList<IGridControlItem>();
            }
        }

        // A search goes back to the first page, the page size comes from the cookie named after
        // the header, and the row count gives the page numbers.
        [Fact]
        public void GridPagesAndSorts()
        {
            var request = new HttpRequest("", "http://localhost/NumbersGrid/UpdateItems", "");
            request.Cookies.Add(new HttpCookie("All_numbers", "25"));
            var http = new HttpContextWrapper(new HttpContext(request, new HttpResponse(TextWriter.Null)));
            var grid = new NumbersGrid();
            grid.ControllerContext = new ControllerContext(http, new RouteData(), grid);

            var filters = new GridFilterProperties { PageIndex = 3, OrderDirection = OrderDirection.Descending };
            var page = (ListViewModel)((ViewResult)grid.UpdateItems(filters, "search")).Model;

            Assert.Equal("Grid/Body", ((ViewResult)grid.UpdateItems(filters, null)).ViewName);
            Assert.Equal(25, page.ListView.Items.Count);
            Assert.Equal("101", page.ListView.Items[0].ID);
            Assert.Equal(5, page.ListView.PageCount);

            filters.PageIndex = filters.LastPageIndex;
            filters.OrderDirection = OrderDirection.Ascending;
            page = (ListViewModel)((ViewResult)grid.UpdateItems(filters, "pageChange")).Model;
            Assert.Equal("101", Assert.Single(page.ListView.Items).ID);
            Assert.Equal(101, filters.MinViewIndex);
            Assert.Equal(101, filters.MaxViewIndex);
        }

        [Export(typeof(IBreadCrumbsController))]
        public class ExtensionsPages : BaseController
        {
            [BreadCrumbs("Extensions", "/Extensions/Index")]
            public ActionResult Index() { return null; }

            [BreadCrumbs("Extensions", "Install new extension", "/Extensions/Install")]
            public ActionResult Install() { return null; }

            [BreadCrumbs("Install new extension", "Conference room: Install new", ParentOfParent = "Extensions")]
            public ActionResult Conference() { return null; }
        }

        // The sitemap is built from the [BreadCrumbs] methods of every IBreadCrumbsController export.
        [Fact]
        public void BreadCrumbTreeIsBuiltFromControllers()
        {
            ServiceLocator.ResetServiceResolver();
            ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(new CompositionContainer(new TypeCatalog(typeof(ExtensionsPages)))));
            try
            {
                var sitemap = Sitemap.BuildSitemap();

                var trail = new List<SitemapNode>();
                var conference = sitemap.Find(new BreadCrumbsAttribute("Install new extension", "Conference room: Install new") { ParentOfParent = "Extensions" }, trail);
                Assert.NotNull(conference);
                Assert.Equal(new[] { "Extensions", "Install new extension", "Conference room: Install new" }, trail.Select(n => n.NodeName));
                Assert.Equal("/Extensions/Install", sitemap.Find("Install new extension").NodeUrl);
                Assert.Equal("Extensions", Assert.Single(sitemap.Home.Nodes).NodeName);
            }
            finally
            {
                ServiceLocator.ResetServiceResolver();
            }
        }
    }
}
