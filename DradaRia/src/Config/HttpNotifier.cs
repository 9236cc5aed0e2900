/*
 * HttpNotifier holds, for one API extension, the URLs to request for incoming calls, incoming
 * messages and errors. HttpNotifierConfigStore is exported through MEF as IHttpNotifierConfigStore
 * and keeps a collection of these notifiers under the "HTTPNotifierSettings" configuration name.
 * Entries are keyed by ApiExtension, not by ID.
 */
using log4net;
using VeltaBex.Config;
using GarmeNia;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;
using EltaTor.Templates.Grid;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace DradaRia.Config
{
    [DataContract]
    [ConfigClass]
    public class HttpNotifier : EventArgs, IGridControlItem, IBaseEntityConfig
    {
        public HttpNotifier() { }

        [DataMember]
        public string ID { get; set; }

        /// <summary>
        /// Required because the store uses this value as the entry key.
        /// </summary>
        [DataMember]
        [ConfigField(IsRequired = true)]
        [Required]
        public string ApiExtension { get; set; }

        [DataMember]
        [ConfigField]
        public string IncomingCallUrl { get; set; }

        [DataMember]
        [ConfigField]
        public string IncomingMessageUrl { get; set; }

        [DataMember]
        [ConfigField]
        public string ErrorUrl { get; set; }

        [DataMember]
        public bool Enabled { get; set; }
    }

    [Export(typeof(IHttpNotifierConfigStore))]
    internal class HttpNotifierConfigStore : BaseCollectionConfigStore<HttpNotifier>, IHttpNotifierConfigStore
    {
        protected override string LoggerName { get { return "OzHTTPAPI.Config.HttpNotifier"; } }

        protected override string ConfigName
        {
            get { return "HTTPNotifierSettings"; }
        }

        /// <summary>
        /// Two notifiers that share an ApiExtension get the same key, whatever their ID values are.
        /// </summary>
        protected override string GetId(HttpNotifier config)
        {
            return config.ApiExtension;
        }
    }
}
