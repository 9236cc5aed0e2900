/*
 * Describes which callers a dial plan rule applies to, and tests a calling extension id against
 * that description. SourceType picks the matching mode, and SourceParameter carries its argument:
 * a single id, a "from-to" numeric range, or a comma-separated list of caller types. Match asks
 * the extension provider manager from the service locator for extension details when the mode
 * depends on the caller's kind. GetDisplayFormat turns the same pair into text for the rule grid.
 * The class is serializable as a data contract, so it can travel with its rule.
 */
using VeltaBex.GUI.Extension;
using GarmeNia.Settings.Attributes;
using GarmeNia.ServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace VeltaBex.Config.DialPlan
{
    [Serializable]
    [DataContract]
    [ConfigClass(AllField = true)]
    public class RuleSource : IDisplayableRuleMember
    {
        [DataMember]
        public SourceType SourceType { get; set; }
        [DataMember]
        public string SourceParameter { get; set; }

        public RuleSource() { }

        public RuleSource(SourceType sourceType, string sourceParameter)
        {
            this.SourceType = sourceType;
            this.SourceParameter = sourceParameter;
        }

        /// <summary>
        /// Returns true when sourceExt fits this source. The provider manager is fetched on every
        /// call, even for modes that never use it. A source type without a case here, such as
        /// System, returns false.
        /// </summary>
        public bool Match(string sourceExt)
        {
            IExtensionProviderManager voipPluginGUIService = ServiceLocator.GetService<IExtensionProviderManager>();
            ExtensionInfo exInfo;
            switch (SourceType)
            {
                case SourceType.Any:
                    return true;

                case SourceType.AnyExtension:
                    // The caller id "SYSTEM" counts as an extension without a provider lookup.
                    // AnyOutsideLine has no such exception.
                    if (sourceExt == "SYSTEM")
                        return true;

                    exInfo = voipPluginGUIService.GetExtensionInfo(sourceExt);

                    // An id unknown to the provider never matches.
                    if (exInfo == null)
                        return false;
                    return exInfo.ExtensionType == EltaTor.ExtensionType.Extension;

                case SourceType.AnyOutsideLine:
                    exInfo = voipPluginGUIService.GetExtensionInfo(sourceExt);

                    if (exInfo == null)
                        return false;
                    return exInfo.ExtensionType == EltaTor.ExtensionType.OutsideLine;
                case SourceType.Extension:
                case SourceType.OutsideLine:
                    // This is an exact, case-sensitive string comparison. An empty parameter
                    // matches nothing, not even an empty caller id.
                    if (!string.IsNullOrEmpty(SourceParameter) && SourceParameter == sourceExt)
                        return true;
                    return false;

                case SourceType.Range:
                    try
                    {
                        // Both bounds are inclusive: with the parameter "100-199", caller "150"
                        // matches and "200" does not. A null parameter, a missing "-" or a
                        // non-numeric bound or caller id throws, and the catch turns that into
                        // false.
                        var rangeBounds = SourceParameter.Split('-');
                        int rangeFrom = Int32.Parse(rangeBounds[0].Trim());
                        int rangeTo = Int32.Parse(rangeBounds[1].Trim());
                        int ext = Int32.Parse(sourceExt);
                        if (ext >= rangeFrom && ext <= rangeTo)
                            return true;
                    }
                    catch (Exception)
                    {
                    }
                    return false;

                case SourceType.CallerTypes:
                    var extTypes = new List<string>();
                    try
                    {
                        // A null parameter throws here and gives false. Entries are not trimmed,
                        // so "a, b" yields " b" with a leading space, which will not equal "b".
                        extTypes.AddRange(SourceParameter.Split(','));
                    }
                    catch(Exception)
                    {
                        return false;
                    }

                    // Matches when some known extension has this id and its Type is one of the
                    // listed types.
                    return voipPluginGUIService.GetExtensionInfos().Any(item => item.Id == sourceExt && extTypes.Contains(item.Type));
            }

            return false;
        }

        [OperationContract]
        public string GetDisplayFormat(bool missedCall=false)
        {
            switch (this.SourceType)
            {
                case SourceType.Any:
                    return "Any extension or outside line";
                case SourceType.AnyExtension:
                    return "Any extension";
                case SourceType.AnyOutsideLine:
                    return "Any outside line";
                case SourceType.Extension:
                case SourceType.OutsideLine:
                     if (!String.IsNullOrEmpty(SourceParameter))
                        return SourceParameter;
                    break;
                case SourceType.CallerTypes:
                     if (!String.IsNullOrEmpty(SourceParameter))
                        return string.Format("{0} Caller types", SourceParameter);
                    break;
                case SourceType.Range:
                    if (!String.IsNullOrEmpty(SourceParameter))
                        return string.Format("{0} Extensions group", SourceParameter);
                    break;
                case SourceType.System:
                    return "System";
            }
            return string.Format("{0}: unknown", SourceType);
        }
    }
}
