using GarmeNia.Settings;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using VeltaBex.Config.ACL;
using ZenvoNo.Config.Converter;

namespace ZenvoNo.Config
{
  /// <summary>
  /// Class for loading and storing the ACL configuration.
  /// </summary>
  [Export(typeof(IACLConfigStore))]
  class ACLConfigStore : BaseCollectionConfigStore<ACLConfig>, IACLConfigStore
  {
    /// <summary>
    /// Name of the service Logger instance.
    /// </summary>
    protected override string LoggerName
    {
      get
      {
        // This logger name differs in spelling and wording from the other stores, so log filters
        // must match it as written.
        return "ZenvoNo.AccessProfileConfigStore";
      }
    }

    /// <summary>
    /// Config name used for the json file name.
    /// </summary>
    protected override string ConfigName
    {
      get
      {
        // Changing this name points the store at another file, so earlier saved ACL settings would
        // no longer be read.
        return "ACL";
      }
    }

    protected override string GetId(ACLConfig config)
    {
      return config.ID;
    }

    /// <summary>
    /// Stored settings are tagged with this version; older ones go through the converters below.
    /// </summary>
    protected override string CurrentConfigVersion { get { return "3_1_0"; } }


    /// <summary>
    /// Converters for bringing older ACL settings up to the current version.
    /// </summary>
    protected override List<IConfigConverter> GetConfigConverters()
    {
      return new List<IConfigConverter>()
      {
        new Acl300_310Converter()
      };
    }
    #region public methods

    public void SaveAclSettings()
    {
      SaveSettings();
    }

    #endregion public methods
  }
}
