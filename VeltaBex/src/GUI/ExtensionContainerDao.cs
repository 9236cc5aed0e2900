/*
 * Data access object that adds dropping a whole named collection, run through InvokeOnDb.
 */
using GarmeNia.DAO;

namespace VeltaBex.GUI {
    internal class ExtensionContainerDao<T> : Dao<T> where T : MongoDBEntity
    {
        public void DropCollection(string collectionName)
        {
            InvokeOnDb(() => Repository.DropCollection(collectionName));
        }
    }
}
