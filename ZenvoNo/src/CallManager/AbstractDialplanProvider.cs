/*
 * Abstract base for dial-plan providers that picks a routing rule in two passes. GetMatchingRules
 * filters the stored rules by scope, routing state and caller, and GetFirstMatchingRule takes the
 * first of those whose conditions hold. Both passes fall back to the subclass's default rule.
 * Subclasses supply the scope, the logger name, the default rule and the source test.
 * GetTimeProfile separately names the current period from the PBX holiday and office-hour
 * settings.
 */
using VeltaBex;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.TimeProfiles;
using VeltaBex.Log;
using System;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Dialplan;
using System.Collections.Generic;
using System.Linq;
using log4net;
using VeltaBex.Config.PBX;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;

namespace ZenvoNo.CallManager
{
  internal abstract class AbstractDialplanProvider
  {
    #region fields

    IReservationContainer reservedContainer;
    ITimeProfileConfigStore timeProfileConfigStore;

    protected IDialplanConfigStore DialplanConfigStore { get; private set; }
    protected IPBXConfigStore PbxConfigStore { get; private set; }

    protected ILog Logger { get; private set; }

    protected abstract string LoggerName { get; }
    protected abstract RuleScope Scope { get; }
    protected abstract RuleInfo GetDefaultRule(RoutingState state);
    protected abstract bool MatchSource(RuleInfo ruleInfo, IExtensionBase from);

    #endregion fields

    #region constructor

    public AbstractDialplanProvider()
    {
      DialplanConfigStore = ServiceLocator.GetService<IDialplanConfigStore>();      
      reservedContainer = ServiceLocator.GetService<IReservationContainer>();
      PbxConfigStore = ServiceLocator.GetService<IPBXConfigStore>();
      timeProfileConfigStore = ServiceLocator.GetService<ITimeProfileConfigStore>();

      // LoggerName is read while the base constructor runs, before any derived constructor body,
      // so an override must not rely on fields the subclass sets in its own constructor.
      Logger = LogManager.GetLogger(LoggerName);
    }

    #endregion constructor    

    /// <summary>
    /// Selects the enabled dial-plan rules of this scope that fit the routing state and the caller. Gets the default rule if none matches.
    /// </summary>
    /// <param name="from">The caller's extension.</param>
    /// <param name="state">The routing state of the call.</param>
    /// <returns>The matching rules.</returns>
    protected IEnumerable<RuleInfo> GetMatchingRules(IExtensionBase from, RoutingState state)
    {
      var mathcingRules = new List<RuleInfo>();
      var allRules = DialplanConfigStore.GetAll();

      foreach (var rule in allRules)
      {
        if (!rule.RuleEnabled || rule.Scope != Scope)
          continue;

        // A connected call drops rules meant only for missed calls, and any other state drops
        // rules meant only for connected calls; rules with any other route state pass either way.
        if (state == RoutingState.Connected)
        {
          if (rule.RouteState == VeltaBex.Config.DialPlan.RouteState.Missed) continue;
        }
        else
          if (rule.RouteState == VeltaBex.Config.DialPlan.RouteState.Connected) continue;

        var matchedSource = MatchSource(rule, from);
        if (matchedSource)
          mathcingRules.Add(rule);
      }

      // This fallback keeps the list from being empty; the list keeps the store's order, which
      // sets precedence in GetFirstMatchingRule.
      if (!mathcingRules.Any())
      {
        var defaultRule = GetDefaultRule(state);
        mathcingRules.Add(defaultRule);
        Logger.LogWithCode(PBXLogCodes.LOCATING_DEFAULT_RULE);
      }

      return mathcingRules;
    }


    protected RuleInfo GetFirstMatchingRule(IEnumerable<RuleInfo> rulesMatch, ConditionCheckArguments args, RoutingState state = RoutingState.Connected)
    {
      RuleInfo matchingRule = null;
      var timeProfiles = timeProfileConfigStore.GetAll();

      foreach (var currentRule in rulesMatch)
      {
        // A rule without a destination is logged by ID and skipped even if its conditions would
        // hold.
        if (currentRule.Destination == null)
        {
          Logger.LogWithCode(PBXLogCodes.MISSING_DESTINATION_FOR_RULE, currentRule.ID);
          continue;
        }

        var conditionMet = currentRule.Conditions.CheckConditions(args, timeProfiles);
        // The first rule in list order whose conditions pass wins, and later rules are not
        // checked.
        if (conditionMet)
        {
          matchingRule = currentRule;
          break;
        }
      }

      // Reached when every rule lacked a destination or failed its conditions; state is Connected
      // unless the caller passes another.
      if (matchingRule == null)
      {
        matchingRule = GetDefaultRule(state);
        Logger.LogWithCode(PBXLogCodes.USING_DEFAULT_RULE);
      }

      return matchingRule;
    }

    protected string GetTimeProfile()
    {
      var holydayConfigs = PbxConfigStore.Settings.Holidays;
      var officeHourConfigs = PbxConfigStore.Settings.OfficeHours;
      var currentTime = DateTime.Now;

      // Holidays are checked first, so a holiday on an office day yields "Holiday".
      foreach (var acknowledged in holydayConfigs)
      {
        if (acknowledged.Check(currentTime))
          return "Holiday";
      }

      // The From and To bounds are inclusive; only their time of day is compared, as their date
      // part is the day they were parsed.
      foreach (var officeDay in officeHourConfigs)
      {
        // Example: with a Monday entry from 08:00 to 17:00, a Monday at 12:30 returns
        // "OfficeHours", while 17:01 does not.
        if (currentTime.DayOfWeek == officeDay.Day && !(currentTime.TimeOfDay < officeDay.From.TimeOfDay) && !(currentTime.TimeOfDay > officeDay.To.TimeOfDay))
          return "OfficeHours";
      }

      return null;
    }
  }
}
