/*
 * Collection store of security tokens that can also produce a token string from XML.
 */
using GarmeNia . Settings ;
namespace VeltaBex . Config . SecurityToken
{
	public interface ISecurityTokenConfigStore : IBaseCollectionConfigStore < SecurityToken >
	{
		string GenerateSecurityTokenFromXml ( string xml ) ;
	}
}
