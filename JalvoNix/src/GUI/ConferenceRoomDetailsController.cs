/*
 * Builds the conference room's details page on top of the generic extension details controller. It
 * supplies the config generator controller name and example category, and adds an "Active
 * participants" item to the activity view, counted live for the given room id. CreateNew and
 * DetailsIndex only forward to the base so their breadcrumb attributes can attach.
 */
using System.ComponentModel.Composition;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details.Items;
using VeltaBex.Config.ConferenceRoom;
using VeltaBex.GUI.Extension;
using System.Web.Mvc;

namespace JalvoNix.GUI
{
    /// <summary>
    /// Exported both as an MVC controller under ControllerName and as a breadcrumbs provider for
    /// the BreadCrumbs attributes on the actions below.
    /// </summary>
    [ControllerExport(ControllerName)]
    [Export(typeof(IBreadCrumbsController))]
    class ConferenceRoomDetailsController : ExtensionDetailsController<ConferenceRoomConfig, IConferenceRoomGUIService>
    {
        /// <summary>
        /// The provider's DetailsControllerName returns this constant, so links from the extension
        /// list reach this controller.
        /// </summary>
        public const string ControllerName = "ConferenceRoomDetails";
        /// <summary>
        /// Used as the last breadcrumb label on the details page.
        /// </summary>
        public const string BreadCrumbsName = "Conference room";

        protected override string ConfigControllerName
        {
            get { return ConferenceRoomConfigGeneratorController.Name; }
        }

        protected override SolutionCategory ExampleSolutionCategory
        {
            get { return SolutionCategory.ConferenceRoom; }
        }

        /// <summary>
        /// Adds the live participant count to the base activity items.
        /// </summary>
        protected override ActivityModel CreateActivityModel(string id)
        {
            var activityModel = base.CreateActivityModel(id);

            // Add appends, so the participant count comes after the base activity items.
            activityModel.Items.Add(CreateActiveParticipants(id));

            return activityModel;
        }

        [BreadCrumbs("Install new extension","Conference room: Install new", ParentOfParent = "Extensions")]
        public override ActionResult CreateNew()
        {
            return base.CreateNew();
        }

        [BreadCrumbs("Extensions", BreadCrumbsName)]
        public override ActionResult DetailsIndex(string id, string subMenu = null)
        {
            return base.DetailsIndex(id, subMenu);
        }

        private ActivityItem CreateActiveParticipants(string id)
        {
            var activityItem = new ActivityItem("Active participants")
            {
                Name = "ActiveParticipants"
            };

            // Read fresh on each page build through the provider's GetActiveParticipants, which
            // asks the running extension. Callers still hearing their greeting are not yet
            // counted.
            var participants = GuiService.GetActiveParticipants(id);

            // 0 and 1 take the singular form, e.g. "1 person". 3 gives "3 people".
            if (participants == 0 || participants == 1)
            {
                activityItem.Text = string.Format("{0} person", participants);
            }

            else
            {
                activityItem.Text = string.Format("{0} people", participants);
            }

            return activityItem;
        }
    }
}
