using System.Collections.Generic;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.DialPlan.Conditions;
using VeltaBex.Config.DialPlan.Modifiers;
using VeltaBex.Config.TimeProfiles;
using Xunit;

namespace VeltaBex.Tests
{
    public class DialplanRuleTests
    {
        private static RuleInfo InternationalRule()
        {
            var rule = new RuleInfo("international");
            rule.Conditions.AddCondition(new SingleCondition("DialedNum", ConditionOperator.StartsWith, "00", "prefix"));
            rule.Modifiers.Add(new RoutingPropertyModifier("DialedNum", RoutingPropertyModifierOperation.RemoveDigitsFront, "2", null));
            return rule;
        }

        private static bool Matches(RuleInfo rule, string dialed)
        {
            var args = new ConditionCheckArguments();
            args.Checks["DialedNum"] = dialed;
            return rule.Conditions.CheckConditions(args, new List<TimeProfile>());
        }

        [Fact]
        public void MatchingRuleRewritesTheDialedNumber()
        {
            var rule = InternationalRule();
            Assert.True(Matches(rule, "0036123"));
            Assert.Equal("36123", rule.ModifyDestinationTo("0036123"));
        }

        [Fact]
        public void RuleDoesNotMatchOtherNumbers()
        {
            Assert.False(Matches(InternationalRule(), "06123"));
        }

        [Fact]
        public void ConditionsMatchOnlyWhatTheirParameterSays()
        {
            Assert.False(new SingleCondition("CallerID", ConditionOperator.Equals, "123").IsMatch(""));
            Assert.True(new SingleCondition("CallerID", ConditionOperator.Matches, @"^\D+$").IsMatch("Reception"));
            Assert.False(new SingleCondition("CallerID", ConditionOperator.Matches, @"^\D+$").IsMatch("1234"));
        }
    }
}
