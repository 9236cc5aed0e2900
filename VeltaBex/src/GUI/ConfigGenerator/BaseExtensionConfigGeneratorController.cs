using System.Linq;
using EltaTor;
using EltaTor.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;
using System.ServiceModel;
using System.Web.Mvc;
using VeltaBex.GUI.Abstract;

namespace VeltaBex.GUI.ConfigGenerator
{
    /// <summary>
    /// Basic controller class that deals with generating the configurator forms
    /// for <see cref="VeltaBex.Config.BaseExtensionConfig"/> derived classes.
    /// </summary>
    /// <typeparam name="TConfig">The type of the PBX config to handle.</typeparam>
    /// <typeparam name="TModel">The type of the configurior model of the specified PBX config.</typeparam>
    /// <typeparam name="TGUIService">The type of the PBX's WCF GUI service.</typeparam>
    public abstract class BaseExtensionConfigGeneratorController<TConfig, TModel, TGUIService> : BaseEntityConfigGeneratorController<TConfig, TModel, TGUIService>
        where TConfig : class, VeltaBex.Config.IBaseExtensionConfig
        where TModel : class, IConfigModel
        where TGUIService : class, IEntityConfigGUIService<TConfig>
    {
        /// <summary>
        /// Maps the model's values back to the original item object.
        /// </summary>
        /// <param name="model">The model of the plugin.</param>
        /// <param name="storedConfig">The original stored config of the plugin.</param>
        /// <param name="receivedData">The received form data from the client-side.</param>
        /// <returns>The mapped config object.</returns>
        protected override TConfig GetConfigFromModel(TModel model, TConfig storedConfig, FormCollection receivedData)
        {
            // Enabled has no form field, so an edit keeps the stored value and a new item starts
            // enabled.
            TConfig target = base.GetConfigFromModel(model, storedConfig, receivedData);
            target.Enabled = storedConfig != null ? storedConfig.Enabled : true;
            return target;
        }
        /// <summary>
        /// Gets a value indicating wether a specified ID is reserved in the PBX or not.
        /// </summary>
        /// <param name="id">The ID to check.</param>
        /// <returns>
        /// True if the item with the specified ID already exists in the config database.
        /// False otherwise.
        /// </returns>
        protected override bool IsReservedId(string id)
        {
            // Uses a fresh service instance rather than PbxguiService; either way the PBX decides
            // whether the id is already taken.
            IPBXGUIService pbxguiService = this.CreateWCFService<IPBXGUIService>();
            return pbxguiService.IsReservedId(id);
        }

        /// <summary>
        /// Gets the name of the control used to display the grid of config items.
        /// Returns "Extensions" or "OutsideLines" depending on whether the PBX treats the item type as an outside line.
        /// </summary>
        public override string GetGridControllerName
        {
            // Makes a WCF round trip on every read.
            get { return PbxguiService.IsOutsideLine(this.GUIService.GetDisplayName()) ? "OutsideLines" : "Extensions"; }
        }
    }
}
