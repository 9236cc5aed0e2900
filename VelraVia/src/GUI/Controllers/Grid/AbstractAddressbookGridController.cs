/*
 * Base for addressbook grid controllers: each instance creates its own WCF client to the
 * addressbook GUI service and exposes it to subclasses as GuiService.
 */
using VeltaBex.Addressbook;
using EltaTor.Templates.Grid;

namespace VelraVia.GUI.Controllers.Grid
{
    abstract class AbstractAddressbookGridController<T> : GenericGridController<T>
        where T : GridFilterProperties, new()
    {
        protected IAddressbookGUIService GuiService;

        protected AbstractAddressbookGridController()
        {
            GuiService = CreateWCFService<IAddressbookGUIService>();
        }
    }
}
