/*
 * Builds the category descriptions for the extension list and the user list.
 */
using EltaTor ;
namespace VeltaBex . GUI . Extension
{
	public interface IExtensionCategoryFactory
	{
		CategoryDescription CreateExtensionCategoryDescription ( ) ;
		CategoryDescription CreateUserCategoryDescription ( ) ;
	}
}
