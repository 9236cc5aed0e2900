using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.Internal;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using VeltaBex.GUI.Extension;

namespace CyraLia
{
    /// <summary>
    /// Fills the site's extension category container (the install lists) with the categories that
    /// the extension providers of the service describe through its ICategoryService.
    /// </summary>
    [Export(typeof(IWebGUICoreService))]
    class ExtensionCategoryLoader : IWebGUICoreService
    {
        public void Start()
        {
            var container = ServiceLocator.GetService<IExtensionCategoryContainer>();
            using (var client = WCFChannelFactory.CreateChannel<ICategoryService>())
            {
                foreach (var category in client.Service.GetExtensionCategory())
                    container.AddExtensionListItem(category.ExtensionType, category.CategoryName, category.CategoryListItem, category.CategoryOrder);
                foreach (var category in client.Service.GetUserCategory())
                    container.AddUserExtensionListItem(category.CategoryName, category.CategoryListItem, category.CategoryOrder);
            }
        }
    }
}
