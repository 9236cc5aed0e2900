/*
 * Lists configured database connections one page at a time, deletes the rows a user picks, and
 * offers an install page listing database API categories. Column and display overrides shape the
 * table, OnUpdateItems fetches a page through the WCF service made in the constructor, and
 * OnDeleteItems sends the picked ids to that same service. Install builds one category list from
 * service-supplied items plus matching extension items, sorted by Order. Every server call goes
 * through the single dbService field.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using System.ComponentModel.Composition;

using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.Templates.Grid;
using EltaTor.Templates.CategoryList;

using OzDatabasePlugin.Config;


namespace OzDatabasePlugin.GUI.Controllers
{
	/// <summary>
	/// SQL API Grid Controller
	/// </summary>
    [ControllerExport(Name)]
    [Export(typeof(IBreadCrumbsController))]
    public class DatabaseGridController: GridController, IBreadCrumbsController
    {
        public const string Name = "DatabaseGrid";
        /// <summary>
        /// Created once per controller instance in the constructor; listing, deleting and category
        /// lookups all use it.
        /// </summary>
        private ISqlCommonGuiService dbService;

        public DatabaseGridController()
            : base()
        {
            this.dbService = CreateWCFService<ISqlCommonGuiService>();
        }

        [BreadCrumbs("Home", "SQL API", "/DatabaseGrid/Index")]
        public override ActionResult Index(GridFilterProperties filters = null)
        {
            // Only the breadcrumb attribute is added here; filters reach the base unchanged.
            return base.Index(filters);
        }

        [BreadCrumbs("SQL API", "Install new SQL API", "/DatabaseGrid/Install")]
        public ActionResult Install()
        {
			//! Gets the category list
            CategoryListControl list = GetListControl();

			//! Call the category list controller to show it
            return base.CategoryList(list);
        }

        #region Abstract Implementation

        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            // Four columns: Name is the only link column, and the others are plain text.
            List<IGridColumnDefinition> columns = new List<IGridColumnDefinition>() 
            {
                new LinkGridColumn("Name", "Datasheet"),
                new TextGridColumn("Task"),
                new TextGridColumn("Database"),
                new TextGridColumn("Status"),
            };

            return columns;
        }

        protected override GridDisplayProperties CreateDisplayProperties(GridFilterProperties filters)
        {
            // A new object is built on each call, and the filters argument is not read, so every
            // filter gets the same display settings.
            GridDisplayProperties props = new GridDisplayProperties();
            props.ShowRowNumbers = true;
            props.CanCheckItems = true;
            props.GridColor = CategoryColor.Green;
            props.HeaderText = "SQL API";
            props.GridImage = "/DllResources/ZenvoNo/GUI/Content/header_sqlapi_icon.png";
            props.GridImageMargin = "-5px 10px 0px 0px";

            return props;
        }

        protected override List<IGridControlItem> OnUpdateItems(string gridId, GridFilterProperties gridProperties, out int rowCount)
        {
            // PageIndex is passed on as is; GetEntityList converts it to the service's page
            // numbering.
            return GetEntityList(gridProperties.PageIndex, gridProperties.ItemsPerPage, out rowCount);
        }

        protected override void OnDeleteItems(GridFilterProperties gridProperties, string[] ids, bool isRemoveRules)
        {
            // The ids go to the service unchanged; gridProperties and isRemoveRules are not used
            // here.
            dbService.RemoveDatabaseConns(ids);
        }

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            GridPageModelData model = new GridPageModelData();
            // The link targets the Install action of this controller through the Name constant, so
            // changing Name changes the route.
            model.InstallURL = new ActionLink("Install", "Install", Name, null);

            return model;
        }

		/// <summary>
		/// Gets the entity list
		/// </summary>
		/// <param name="pageId">Page id</param>
		/// <param name="rowPerPage">Number of entity(s) in a page</param>
		/// <param name="rowCount">Number of entities</param>
		/// <returns>Entity list as list</returns>
        private List<IGridControlItem> GetEntityList(int pageId, int rowPerPage, out int rowCount)
        {
            // The grid page index is taken as 1-based while the service takes a zero-based page:
            // page 1 with 20 rows per page requests service page 0 with 20 rows.
            GUIDatabaseInfoResult callResult = dbService.GetDatabaseConns(pageId - 1, rowPerPage);

            // The total comes from the service result, not from the number of items built below.
            rowCount = callResult.RowCount;

            List<IGridControlItem> list = new List<IGridControlItem>();
            
			//! Creates a grid control for each database
            foreach (DatabaseConfig dbConfig in callResult.DbInfos)
            {
				// Datasheet link based on database task
                ActionLink datasheet = null;

                //! Link to the details controller of the database task
                switch (dbConfig.Task)
                {
                    // A task with no case here leaves datasheet null, and that row is still added
                    // with a null link.
                    case DatabaseTask.Authenticator:
                        // Each link shows the connection ID, targets DetailsIndex on the
                        // controller for its task, and passes the ID as the id route value.
                        datasheet = new ActionLink(dbConfig.ID, "DetailsIndex", "SqlAuthDetails", new { id = dbConfig.ID });
                        break;

                    case DatabaseTask.Logger:
                        datasheet = new ActionLink(dbConfig.ID, "DetailsIndex", "SqlLoggerDetails", new { id = dbConfig.ID });
                        break;

                    case DatabaseTask.Reporter:
                        datasheet = new ActionLink(dbConfig.ID, "DetailsIndex", "SqlReporterDetails", new { id = dbConfig.ID });
                        break;

                    case DatabaseTask.MessageReporter:
                        datasheet = new ActionLink(dbConfig.ID, "DetailsIndex", "SqlMessageReporterDetails", new { id = dbConfig.ID });
                        break;

                    case DatabaseTask.SmsApi:
                        datasheet = new ActionLink(dbConfig.ID, "DetailsIndex", "SqlSmsDetails", new { id = dbConfig.ID });
                        break;

                    case DatabaseTask.GartatorApi:
                        datasheet = new ActionLink(dbConfig.ID, "DetailsIndex", "GartatorSql", new { id = dbConfig.ID });
                        break;
                }

                // Enabled is turned into the text "Enabled" or "Disabled" for the Status column.
                list.Add(new DatabaseGridEntity(dbConfig.ID, dbConfig.Task, dbConfig.DataSource.ToString(), dbConfig.Enabled ? "Enabled" : "Disabled", datasheet));
            }

            return list;
        }

		/// <summary>
		/// Gets the control bar
		/// </summary>
		/// <returns>CategoryListControl</returns>
        private CategoryListControl GetListControl()
        {
            // This control is returned even when the service returns no items, and it then holds
            // no category.
            CategoryListControl mainList = new CategoryListControl("Install new SQL API", CategoryColor.Green);
            CategoryList databaseList = new CategoryList("Database API", 0);

            //! Gets the category items from the service
            List<CategoryListItem> itemList = dbService.GetCategories();
            // On null the extension lookup below is skipped as well, so no extension items appear
            // either.
            if (itemList == null)
                return mainList;

            //! Categorize the database API(s)
            foreach (CategoryListItem item in itemList)
            {
                databaseList.Items.Add(item);
            }

            //! Fill categories with the extensions datasheets
            databaseList.Items.AddRange(GetDatabaseExtensions());

            //! Sort items based on their order
            databaseList.Items.Sort(CompareCategoryListItemByOrder);

            // Only one category list is added, after its items are sorted.
            mainList.Categories.Add(databaseList);

            return mainList;
        }

        private List<CategoryListItem> GetDatabaseExtensions()
        {
            List<CategoryListItem> services = new List<CategoryListItem>();

            // The extension container is fetched from the service locator on every call.
            var categoryContainer = GarmeNia.ServiceLocator.ServiceLocator.GetService<VeltaBex.GUI.Extension.IExtensionCategoryContainer>();
            var serviceLists = categoryContainer.GetCategoryLists(ExtensionType.Other);
            foreach (CategoryList serviceList in serviceLists)
            {
                // Only the list named "PBX Services" is scanned, and items are kept only when Type
                // matches one of two strings exactly, including case.
                if (serviceList.CategoryName == "PBX Services")
                {
                    foreach (CategoryListItem service in serviceList.Items)
                    {
                        if ((service.Type == "SQLSMS") ||
                            (service.Type == "SQLGartaTor"))
                        {
                            services.Add(service);
                        }
                    }
                }
            }

            return services;
        }

        #endregion

        /// <summary>
        /// Sorts Control Bar category lists by order
        /// </summary>
        /// <param name="x">Category 1</param>
        /// <param name="y">Category 2</param>
        /// <returns>Comppare value</returns>
        public static int CompareCategoryListByOrder(CategoryList x, CategoryList y)
        {
            // Sorts ascending by Order: x.Order 3 against y.Order 5 returns -1, so x comes first.
            if (x.Order == y.Order)
            {
                return 0;
            }
            if (x.Order > y.Order)
            {
                return 1;
            }

            return (-1);
        }

        /// <summary>
        /// Sorts category bar the category items increasing via its order
        /// </summary>
        /// <param name="x">Category lits 1</param>
        /// <param name="y">Category Lits 2</param>
        /// <returns>Compare value</returns>
        public static int CompareCategoryListItemByOrder(CategoryListItem x, CategoryListItem y)
        {
            // Same ascending rule for items; it is used by List.Sort in GetListControl, which is
            // not a stable sort, so items with equal Order may swap places.
            if (x.Order == y.Order)
            {
                return 0;
            }
            if (x.Order > y.Order)
            {
                return 1;
            }

            return (-1);
        }

    }
}
