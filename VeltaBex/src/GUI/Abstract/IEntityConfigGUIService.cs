/*
 * Generic WCF contract for creating, reading, updating and deleting one kind of configuration
 * entity, addressed by string id.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace VeltaBex.GUI.Abstract
{
    [ServiceContract]
    public interface IEntityConfigGUIService<TConfig>
    {
        [OperationContract]
        TConfig GetSkeleton ( ) ;

        [OperationContract]
        TConfig Get ( string id ) ;

        [OperationContract]
        List < TConfig > GetAllConfig ( ) ;

        /// <summary>
        /// Add, Modify and Remove report their outcome only as a bool.
        /// </summary>
        [OperationContract]
        bool Add ( TConfig config ) ;

        [OperationContract]
        bool Modify ( TConfig config ) ;

        [OperationContract]
        bool Remove ( string id ) ;

        /// <summary>
        /// Takes an array of ids, so several entities go in one call.
        /// </summary>
        [OperationContract]
        bool RemoveMultiple ( string [ ] ids ) ;

        [OperationContract]
        string GetDisplayName ( ) ; 
    }
}
