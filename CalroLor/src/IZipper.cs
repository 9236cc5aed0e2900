/*
 * WCF contract whose one operation builds a package, returned as a string.
 */
using System.ServiceModel;


namespace CalroLor
{

	[ServiceContract]
	public interface IZipper
	{
		[OperationContract]
		string GeneratePackage(UserDetailsSettings userdetails,string emailAddress);
	}
}
