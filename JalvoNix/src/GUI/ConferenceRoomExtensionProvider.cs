/*
 * Describes the conference room extension type to the management GUI and serves it as a WCF
 * service. Most members return fixed display strings, icon paths and category ordering. The type
 * name and the details controller name are taken from ConferenceRoomExtension and
 * ConferenceRoomDetailsController. The one live query asks the PBX extension container, resolved
 * in the constructor, for a running room's participant count.
 */
using VeltaBex.Config.ConferenceRoom;
using VeltaBex.GUI.Extension;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using EltaTor;
using Ozeki.VoIP.PBX.Services;

namespace JalvoNix.GUI
{
    [WCFService(typeof(ConferenceRoomExtensionProvider), typeof(IConferenceRoomGUIService))]
    class ConferenceRoomExtensionProvider : BaseExtensionProvider<IConferenceRoomConfigStore, ConferenceRoomConfig>, IConferenceRoomGUIService
    {
        IExtensionContainer extensionContainer;

        public ConferenceRoomExtensionProvider()
	    {
            // Resolved once through the service locator. GetActiveParticipants depends on it.
            this.extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
	    }

        #region IWTExtensionGUI members

        public override string DisplayName
        {
            get { return "Conference room"; }
        }

        public override string ShortDescription
        {
            get
            {
                return "Setup a conference room to allow extensions to have a multi party conversation.";
            }
        }

        public override string LongDescription
        {
            get { return "Conference room is an extension which can be called by several extensions and connect to them."; }
        }

        public override string ConfigGuideURL
        {
            get { return @"http://docs.pbx.example/conference-735.html"; }
        }

        public override string CategoryIcon
        {
            get { return "DllResources/JalvoNix/GUI/Content/extension_conference.png"; }
        }

        public override string EnabledIcon
        {
            get { return "DllResources/JalvoNix/GUI/Content/extension_conference_ok.png"; }
        }

        public override string DisabledIcon
        {
            get { return "DllResources/JalvoNix/GUI/Content/extension_conference_disable.png"; }
        }

        public override string DisconnectedIcon
        {
            get { return "DllResources/JalvoNix/GUI/Content/extension_conference_error.png"; }
        }

        /// <summary>
        /// Builds the same Extension.ConferenceRoom.{id} name that ConferenceRoomExtension gives
        /// its logger for that ID.
        /// </summary>
        public override string GetLoggerName(string id)
        {
            return string.Format("Extension.ConferenceRoom.{0}",id);
        }

        public override ExtensionType ExtensionType
        {
            get { return ExtensionType.Extension; }
        }

        public override string TypeName
        {
            get
            {
                return ConferenceRoomExtension.TypeName;
            }
        }

        protected override string DetailsControllerName
        {
            get { return ConferenceRoomDetailsController.ControllerName; }
        }

        #endregion

        #region IWTExtensionCategoryGUI members

        public override string CategoryName
        {
            get { return "PBX Services"; }
        }

        /// <summary>
        /// Sets the item's position within the PBX Services category. CategoryOrder sets the
        /// position of the category itself.
        /// </summary>
        public override int CategoryItemOrder
        {
            get { return 2; }
        }

        public override int CategoryOrder
        {
            get { return 1; }
        }

        #endregion

        #region IConferenceRoomGUIService members
        /// <summary>
        /// Returns null when no extension has this id, and also when the extension found is not a
        /// conference room. Otherwise it returns the number of participants already joined to its
        /// audio room, which is 0 while no room is open.
        /// </summary>
        public int ? GetActiveParticipants(string id)
        {
            var extension = extensionContainer.GetExtension(id) as ConferenceRoomExtension;

            if (extension != null)
            {
                return extension.ActiveParticipants;
            }

            else
            {
                return null;
            }                
        }

        #endregion
    }
}
