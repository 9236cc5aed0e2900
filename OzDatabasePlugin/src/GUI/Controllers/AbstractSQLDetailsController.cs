/*
 * Shared base for the SQL details pages. After an uninstall it sends the user to the database grid
 * index, and it supplies no activity category.
 */
using VeltaBex.Config;
using VeltaBex.GUI;
using VeltaBex.GUI.Abstract;
using EltaTor.BreadCrumbs;
using EltaTor.Templates.Details;

namespace OzDatabasePlugin.GUI.Controllers
{
    abstract class AbstractSQLDetailsController<TConfig, TService> : EntityDetailsController<TConfig, TService>, IBreadCrumbsController
        where TConfig : IBaseExtensionConfig
        where TService : class, IEntityConfigDetailsGUIService<TConfig>
    {
        protected override string UninstallRedirectURL
        {
            get { return "/DatabaseGrid/Index"; }
        }

        /// <summary>
        /// Returns null whatever the id is.
        /// </summary>
        protected override DetailsCategory CreateActivity(string id)
        {
            return null;
        }
    }
}
