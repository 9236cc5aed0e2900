/*
 * Base class for addressbook providers. Its constructor copies a ProviderConfig's ID, name and
 * key/value parameters into properties and creates a log4net logger named after the provider.
 * Concrete subclasses supply the provider type and the entry operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using VelraVia.Config.Providers;
using VeltaBex.Addressbook;

namespace VelraVia.Providers
{
    public abstract class AbstractAddressbookProvider : IAddressbookProvider
    {
        public abstract AddressbookProviderType Type { get; }

        public abstract void DeleteEntry(string id);

        public abstract void AddEntry(VeltaBex.Config.Addressbook.AddressbookEntry entry);

        public abstract VeltaBex.Config.Addressbook.AddressbookEntry GetEntryById(string id);

        public abstract int GetEntryCount();

        public abstract VeltaBex.PageResult<VeltaBex.Config.Addressbook.AddressbookEntry> GetEntries();

        public abstract VeltaBex.PageResult<VeltaBex.Config.Addressbook.AddressbookEntry> GetEntriesPaged(int pageNumber,
                                                                                                                       int rowsPerPage,
                                                                                                                       bool ascending,
                                                                                                                       VeltaBex.Addressbook.AddressbookFilter filter);

        public virtual string Name { get; protected set; }
        public virtual string Id { get; protected set; }
        protected Dictionary<string, string> ConnectionParameters { get; private set; }
        protected ILog Logger { get; private set; }

        protected string LoggerName
        {
            // Spaces are removed from the provider name, so "Corporate Directory" gives the logger
            // name "Addressbook.CorporateDirectory"; a null Name makes this getter throw.
            get { return "Addressbook." + Name.Replace(" ", ""); }
        }

        protected AbstractAddressbookProvider(ProviderConfig config)
        {
            Id = config.ID;
            // ToDictionary throws ArgumentException if two parameters share a key, so that config
            // fails construction.
            ConnectionParameters = config.Parameters.ToDictionary(parameter => parameter.Key,
                                                                  parameter => parameter.Value);
            Name = config.Name;

            // This must stay after the Name assignment, because LoggerName reads Name to build the
            // logger name.
            Logger = LogManager.GetLogger(LoggerName);
        }

        /// <summary>
        /// Empty by default; subclasses override it to react when their provider is taken out of
        /// use.
        /// </summary>
        public virtual void ProviderRemoved()
        {
        }
    }
}
