/*
 * Registers the addressbook groups grid under the controller name AddressbookGroups, pairing group
 * filter properties with the shared addressbook grid base.
 */
using VelraVia.GUI.Models;
using VeltaBex.Addressbook;
using EltaTor;
using EltaTor.Templates.Grid;

namespace VelraVia.GUI.Controllers.Grid
{
    [ControllerExport(Name)]
    abstract class AddressbookGroupsGridController : AbstractAddressbookGridController<AddressbookGroupGridFilterProperties>
    {
        public const string Name = "AddressbookGroups";
    }
}
