/*
 * Extension that turns a RoutingState into its text name. Only Calling, NoAnswer and NotFound keep
 * their own names; Busy, Transfer and every other state all yield "Busy".
 */
using Ozeki.VoIP.PBX.Dialplan;

namespace VeltaBex.Config.DialPlan
{
    public static class RoutingStateEx
    {
        public static string AsString(this RoutingState state)
        {
            switch (state)
            {
                    case RoutingState.Calling:
                    return "Calling";
                    case RoutingState.Busy:
                    return "Busy";
                    case RoutingState.NoAnswer:
                    return "NoAnswer";
                    case RoutingState.NotFound:
                    return "NotFound";

                    case RoutingState.Transfer:
                    return "Busy";

                    default:
                    return "Busy";
            }
        }

            
    }
}
