/*
 * Collects category list items for extensions and for user extensions, then hands them back
 * grouped as category lists.
 */
using System.Collections.Generic ;
using EltaTor ;
using EltaTor . Templates . CategoryList ;
namespace VeltaBex . GUI . Extension
{
	public interface IExtensionCategoryContainer
	{
		void AddExtensionListItem ( ExtensionType extensionType , string category , CategoryListItem categoryListItem , int categoryOrder = 0 ) ;
		void AddUserExtensionListItem ( string category , CategoryListItem categoryListItem , int categoryOrder = 0 ) ;
		List < CategoryList > GetUserExtensionList ( ) ;
		List < CategoryList > GetCategoryLists ( ExtensionType extensionType ) ;
        /// <summary>
        /// extensionType defaults to the enum's default value, the member numbered 0.
        /// </summary>
        List<string> GetExtensionTypes(ExtensionType extensionType = default(ExtensionType));
	}
}
