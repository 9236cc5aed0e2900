/*
 * Generic WCF contract for reading and saving one settings object of type T.
 */
using System.ServiceModel ;
namespace VeltaBex . GUI . Abstract
{
	[ServiceContract]
	public interface IGUIService < T >
	{
		[OperationContract]
		T GetSettings ( ) ;

		[OperationContract]
		void SaveSettings ( T config ) ;
	}
}
