/*
 * A WCF service that inherits notifier create, read, update and delete operations from its base.
 * GetApiExtensions uses the extension container, obtained from the service locator in the
 * constructor, and returns the IDs of extensions whose Type is "APIExtension".
 */
using DradaRia.Config;
using VeltaBex.Config.HTTP;
using VeltaBex.GUI.Abstract;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using Ozeki.VoIP.PBX.Config;
using Ozeki.VoIP.PBX.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradaRia.GUI
{
    [WCFService(typeof(HttpNotifierGUIService), typeof(IHttpNotifierGUIService))]
    public class HttpNotifierGUIService : EntityConfigGUIService<HttpNotifier, IHttpNotifierConfigStore>, IHttpNotifierGUIService
    {
        private IExtensionContainer _extensionContainer;

        public HttpNotifierGUIService()
        {
            _extensionContainer = ServiceLocator.GetService<IExtensionContainer>();
        }

        public List<string> GetApiExtensions()
        {
            var ret = new List<string>();

            // Returns an empty list when no extension has that type.
            foreach (var ext in _extensionContainer.GetExtensions().Where(e => e.Type == "APIExtension"))
            {
                ret.Add(ext.ExtensionID);
            }
            return ret;
        }

        public override string GetDisplayName()
        {
            return "Subscription";
        }
    }
}
