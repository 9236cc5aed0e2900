/*
 * Sorts source types by call direction: sources that can be outside lines count as inbound, and
 * sources that can be internal extensions count as outbound. Any is in both sets, while
 * CallerTypes and System are in neither.
 */
using System;

namespace VeltaBex.Config.DialPlan
{
    public static class SourceTypeEx
    {
        public static bool IsInboundRule(this SourceType type)
        {
            switch(type)
            {
                case SourceType.AnyOutsideLine:
                case SourceType.OutsideLine:
                case SourceType.Any:
                    return true;
            }
            return false;
        }

        public static bool IsOutbounddRule(this SourceType type)
        {
            switch (type)
            {
                case SourceType.AnyExtension:
                case SourceType.Extension:
                case SourceType.Range:
                case SourceType.Any:
                    return true;
            }
            return false;
        }
    }
}
