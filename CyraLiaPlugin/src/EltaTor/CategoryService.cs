//This file contains Ozeki Phone System XE WCF service for extension categories.

using System.Collections.Generic;
using System.Linq;
using GarmeNia.WCF;
using GarmeNia.ServiceLocator;
using EltaTor.Internal;
using VeltaBex.GUI.Extension;

namespace EltaTor
{
    /// <summary>
    /// WCF service for extension categories.
    /// </summary>
    [WCFService(typeof(CategoryService), typeof(Internal.ICategoryService))]
    class CategoryService : Internal.ICategoryService
    {
        #region Private variables.

        private readonly IEnumerable<IExtensionCategoryFactory> extensionCategoryProviders;

        #endregion

        #region Constructor.

        /// <summary>
        /// Initializes new services by the given service locator.
        /// </summary>
        public CategoryService()
        {
            // All registered factories are gathered once here, and the same set serves both the
            // extension and the user category lists.
            extensionCategoryProviders = ServiceLocator.GetServices<IExtensionCategoryFactory>();
        }

        #endregion

        #region Categories.

        /// <summary>
        /// Returns extension category information to each extension category. Only returns non-null entries.
        /// </summary>
        /// <returns>Collection of extension category information.</returns>
        public List<CategoryDescription> GetExtensionCategory()
        {
            // A factory returning null offers no extension category and is dropped, so the list
            // may be shorter than the factory count, or empty; order follows the factories'
            // enumeration order.
            return extensionCategoryProviders.Select(extensionCategoryProvider => extensionCategoryProvider.CreateExtensionCategoryDescription()).Where(category => category != null).ToList();
        }

        /// <summary>
        /// Returns user category information to each user category. Only returns non-null entries.
        /// </summary>
        /// <returns>Collection of user category information.</returns>
        public List<CategoryDescription> GetUserCategory()
        {
            // Filtered the same way, so a factory may appear in one list and not in the other.
            return extensionCategoryProviders.Select(extensionCategoryProvider => extensionCategoryProvider.CreateUserCategoryDescription()).Where(userCategory => userCategory != null).ToList();
        }

        #endregion
    }
}
