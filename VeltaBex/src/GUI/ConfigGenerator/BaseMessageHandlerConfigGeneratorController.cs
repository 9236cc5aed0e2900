using System.Collections.Generic;
using System.Linq;
using VeltaBex.GUI.Abstract;
using EltaTor.ConfigGenerator;

namespace VeltaBex.GUI.ConfigGenerator
{
    /// <summary>
    /// Basic controller class that deals with generating the configurator forms
    /// for <see cref="VeltaBex.Config.BaseMessageHandlerConfig&lt;T&gt;"/> derived classes.
    /// </summary>
    /// <typeparam name="TConfig">The type of the PBX config to handle.</typeparam>
    /// <typeparam name="TModel">The type of the configurior model of the specified PBX config.</typeparam>
    /// <typeparam name="TGUIService">The type of thePBX's WCF GUI service.</typeparam>
    public abstract class BaseMessageHandlerConfigGeneratorController<TConfig, TModel, TGUIService> : BaseExtensionConfigGeneratorController<TConfig, TModel, TGUIService>
        where TConfig : class, Config.IBaseExtensionConfig, IMessageHandlerConfig
        where TModel : class, IConfigModel, IMessageHandlerConfig
        where TGUIService : class, IEntityConfigGUIService<TConfig>
    {
        /// <summary>
        /// The message manager GUI service used to read and set the message processing speeds.
        /// </summary>
        protected MessageQueue.IMessageManagerGUIService MessageManagerGuiService;

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        protected BaseMessageHandlerConfigGeneratorController() : base()
        {
            // Created after the base constructor's services, so subclasses have all three
            // available.
            MessageManagerGuiService = this.CreateWCFService<MessageQueue.IMessageManagerGUIService>();
        }

        /// <summary>
        /// Gets an additional validation result that should be added to the results that comes from data annotation validation.
        /// </summary>
        /// <param name="model">The model of the plugin that should be validated.</param>
        /// <param name="config">The new plugin config.</param>
        /// <param name="storedConfig">The config that is currently stored in the PBX config database.</param>
        /// <param name="guiService">The service used to talk with the PBX.</param>
        /// <returns>A validation result instance based on the results of additional validation checking.</returns>
        protected override List<ValidationResult> GetAdditionalValidationResults(TConfig config, TConfig storedConfig,
            TGUIService guiService, TModel model)
        {
            // A handler rate of 0 means no own limit: the license maximum is stored for it and no
            // error is raised.
            int globalTPMLimit = MessageManagerGuiService.GetMessagesPerMinuteOfLicense();
            int handlerTpmLimit = model.MessagesPerMinute;
            List<ValidationResult> results = new List<ValidationResult>();

            if (handlerTpmLimit == 0)
            {
                MessageManagerGuiService.SetMessagesPerMinuteOfHandler(config.ID, globalTPMLimit);
                return results;
            }

            // A value above the license limit is rejected and nothing is stored. Otherwise the
            // rate is written to the message manager here, during validation, before the config
            // itself is saved.
            if (globalTPMLimit < handlerTpmLimit)
            {
                results.Add(new ValidationResult("MessagesPerMinute", "This message processing speed exceeds the capability of your" +
                    " license. The maximum allowed value is " + globalTPMLimit + ". For information on greater message processing" +
                    " capabilities, contact us at info@pbxvendor.example"));
            }
            else
            {
                MessageManagerGuiService.SetMessagesPerMinuteOfHandler(config.ID, handlerTpmLimit);
            }

            return results;
        }
    }
}
