/*
 * Category model carrying a list of CallInformation entries; the list starts null.
 */
using System.Collections.Generic;

namespace EltaTor.Templates.Details.Items
{
    public class CallInformationModel : IDetailsCategoryModel
    {
        public List<CallInformation> CallInformations { get; set; }
    }
}
