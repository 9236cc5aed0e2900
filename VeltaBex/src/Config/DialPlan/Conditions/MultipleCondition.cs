/*
 * Holds a named set of dial-plan conditions and answers questions about them: it renders them as
 * display text, tests call arguments against them, and finds conditions by match type, operator
 * and parameter. Within this class, Conditions is replaced with a new array rather than changed in
 * place. AddCondition and RemoveCondition build that new array under the sync lock. Readers such
 * as CheckConditions and GetDisplayFormat take no lock and iterate whatever array Conditions held
 * when they started. Time-profile conditions are checked against the TimeProfile list the caller
 * passes in, not against stored state.
 */
using GarmeNia.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using GarmeNia.Settings.Attributes;
using System.Runtime.Serialization;
using System.ServiceModel;
using EltaTor.ConfigGenerator;
using VeltaBex.Config.TimeProfiles;
namespace VeltaBex.Config.DialPlan.Conditions
{
    [Serializable]
    [DataContract]
    [ConfigClass(AllField = true)]
    public class MultipleCondition : IDisplayableRuleMember
    {
		/// <summary>
		/// This lock object is also marked as DataMember, so the data contract carries it with the
		/// conditions. Binary serialization skips it, and it is recreated after deserialization.
		/// </summary>
		[DataMember]
		[NonSerialized]
		private object sync = new object();

		/// <summary>
		/// Deserializers create the object without running field initializers, so sync may be null
		/// here. Without this step, AddCondition and RemoveCondition would throw when they lock on
		/// it.
		/// </summary>
		[OnDeserialized]
		private void OnDeserialized(StreamingContext context)
		{
			if (sync == null)
			{
				sync = new object();
			}
		}

		[DataMember]
        public string Name { get; set; }

		[DataMember]
        public SingleCondition[] Conditions { get; set; }

        /// <summary>
        /// Starts with an empty name and an empty array, so the methods that iterate Conditions
        /// directly find it non-null.
        /// </summary>
        public MultipleCondition()
        {            
            Name = String.Empty;
            Conditions = new SingleCondition[0];
        }

		[OperationContract]
		public string GetDisplayFormat(bool missedCall = false)
		{
			// A null or empty array gives an empty string rather than an error.
			if (Conditions == null || Conditions.Length == 0)
			{
				return String.Empty;
			}

			List<string> displayedConditions = new List<string>();

		    // In the missed-call view, DialedNum and Source conditions are left out, matched by
		    // exact, case-sensitive names. RuleInfo.GetConditionsDisplayFormat adds its own Source
		    // entry in that case. If every condition is filtered out, the result is an empty
		    // string.
		    IEnumerable<SingleCondition> conditions = missedCall ? Conditions.Where(c => c.Match != "DialedNum" && c.Match != "Source") : Conditions;
		    foreach (SingleCondition condition in conditions)
		    {
				displayedConditions.Add(condition.GetDisplayFormat(false));
			}

			return String.Join("; ", displayedConditions);
		}

		/// <summary>
		/// Returns true only when the condition was not already present, as judged by
		/// SingleCondition's equality and hash code. Rebuilding through a HashSet also merges any
		/// duplicates already in the array, and the array is reassigned even when nothing was
		/// added.
		/// </summary>
		public bool AddCondition(SingleCondition condition)
		{
			lock (sync)
			{
				HashSet<SingleCondition> set = new HashSet<SingleCondition>(Conditions);
				bool added = set.Add(condition);

				Conditions = set.ToArray();

				return added;
			}
		}

		/// <summary>
		/// Removes the condition whose Name equals name exactly, compared case-sensitively. If none
		/// matches, it returns false and leaves Conditions untouched.
		/// </summary>
		public bool RemoveCondition(string name)
		{
			lock (sync)
			{
				HashSet<SingleCondition> set = new HashSet<SingleCondition>(Conditions);

				SingleCondition sc = set.FirstOrDefault(c => c.Name == name);
				if (sc == null)
				{
					return false;
				}

				bool removed = set.Remove(sc);
				// The rebuild through the set also merges any remaining conditions that are equal
				// under SingleCondition's equality.
				Conditions = set.ToArray();

				return removed;
			}
		}

        /// <summary>
        /// Returns all Conditions of the provided type from the Array
        /// </summary>
        /// <param name="type">The type of conditions to return</param>
        /// <returns>List of Conditions</returns>
		public List<SingleCondition> GetByType(string type)
		{
            List<SingleCondition> result = new List<SingleCondition>();

            foreach (SingleCondition sc in Conditions)
            {
                // Match types are compared case-insensitively, so "dialednum" finds conditions
                // stored as "DialedNum". Matching conditions keep their array order in the result.
                if (sc.Match.ToLower() == type.ToLower())
                {
                    result.Add(sc);
                }
            }

            return result;
		}

		/// <summary>
		/// Returns false as soon as one condition fails a check whose key names its Match type. A
		/// condition with no matching key in args.Checks is not tested, so empty Conditions or
		/// empty Checks gives true. Several conditions of the same type must each pass.
		/// </summary>
		public bool CheckConditions(ConditionCheckArguments args, List<TimeProfile> timeProfiles)
		{
			foreach (SingleCondition sc in Conditions)
			{
				foreach (KeyValuePair<string, string> kvp in args.Checks)
				{
					if (sc.Match.ToLower() != kvp.Key.ToLower())
					{
						continue;
					}

                    // The key is compared exactly here, unlike the case-insensitive comparison
                    // above, so only a key spelled TimeProfile goes to CheckTimeProfile; any other
                    // casing is tested with IsMatch. The condition's AdditionalParameter serves as
                    // the profile ID and the check value as the date text.
                    if (kvp.Key == "TimeProfile")
					{
						if (CheckTimeProfile(sc.AdditionalParameter, kvp.Value, timeProfiles))
						{
							continue;
						}
						else
						{
							return false;
						}
					}

					if (!sc.IsMatch(kvp.Value))
					{
						return false;
					}
				}
			}

			return true;
		}

        /// <summary>
        /// Determines if this MultipleCondition object contains a SingleCondition with the specified Match and parameter value.
        /// </summary>
        /// <param name="conditionType">The type of condition. E.g.: "TimeProfile"</param>
        /// <param name="value">The value of the SingleCondition</param>
        /// <returns>True if the contidions list contains a condition with matching conditionType and value, false otherwise.</returns>
		public bool Contains(string conditionType, string value, ConditionOperator op = ConditionOperator.Equals)
		{
			// Match type and parameter are compared case-insensitively, the operator exactly.
			// Example: Contains("timeprofile", "WORKHOURS") finds a condition with Match
			// TimeProfile, Parameter WorkHours and operator Equals, but not one using another
			// operator.
			string matchType = conditionType.ToLower();
			string val = value.ToLower();

			foreach (SingleCondition sc in Conditions)
			{
				if (sc.Match.ToLower() != matchType)
				{
					continue;
				}

				if (sc.Operator != op)
				{
					continue;
				}

				if (sc.Parameter.ToLower() != val)
				{
					continue;
				}

				return true;
			}

            return false;
		}

		/// <summary>
		/// Every failure ends in the catch and gives false, including a date string that
		/// DateTime.Parse cannot read under the current culture. An unknown profile ID also gives
		/// false.
		/// </summary>
		bool CheckTimeProfile(string ruleTimeProfile, string checkDate, IEnumerable<TimeProfile> timeProfiles)
		{
			try
			{
				TimeProfile profile = timeProfiles.FirstOrDefault(tp => tp.ID == ruleTimeProfile);
				if (profile == null)
				{
					return false;
				}

				DateTime target = DateTime.Parse(checkDate);
				// Only the time of day is kept for the comparison; the date part of checkDate
				// matters only through its day of week.
				TimeSpan targetSpan = new TimeSpan(target.Hour, target.Minute, target.Second);

				foreach (TimePeriod period in profile.Periods)
				{
					// A period is considered only when both its start and its end fall on the
					// target's weekday, so a period whose end falls on another day never matches.
					if (period.Start.DayOfWeek != target.DayOfWeek)
					{
						continue;
					}

					if (period.End.DayOfWeek != target.DayOfWeek)
					{
						continue;
					}

					TimeSpan start = new TimeSpan(period.Start.Hour, period.Start.Minute, period.Start.Second);
					TimeSpan end = new TimeSpan(period.End.Hour, period.End.Minute, period.End.Second);

					// Both bounds are inclusive. Example: for a Monday 09:00:00 to 17:00:00
					// period, Monday 17:00:00 matches and Monday 17:00:01 does not; Tuesday 10:00
					// is skipped by the weekday checks.
					if (TimeSpan.Compare(start, targetSpan) <= 0 && TimeSpan.Compare(targetSpan, end) <= 0)
					{
						return true;
					}
				}
			}
			catch { }

			return false;
		}
    }
}
