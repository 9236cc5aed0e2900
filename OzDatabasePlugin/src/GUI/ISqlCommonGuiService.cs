/*
 * WCF service contract for the GUI: lists database connections one page at a time, removes
 * connections by id, reports whether one connection is connected, and lists categories.
 */
using System.Collections.Generic;
using System.ServiceModel;
using EltaTor.Templates.CategoryList;

namespace OzDatabasePlugin.GUI
{
    [ServiceContract]
    interface ISqlCommonGuiService
    {
        [OperationContract]
        GUIDatabaseInfoResult GetDatabaseConns(int pageId, int rowPerPage);

        [OperationContract]
        void RemoveDatabaseConns(string[] ids);

        [OperationContract]
        bool IsConnected(string id);

        [OperationContract]
        List<CategoryListItem> GetCategories();
    }
}
