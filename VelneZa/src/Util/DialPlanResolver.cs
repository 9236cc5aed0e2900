/*
 * Decides whether a dial from an extension would reach a destination by asking the call manager's
 * dialplan provider and following the result through the extension container. Ringing groups are
 * expanded member by member, a missing destination extension is retried with queue routing, and a
 * depth counter bounds the recursion. isOutsideLine reports whether the reached extension is an
 * outside line.
 */
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Services;
using GarmeNia;
using GarmeNia.ServiceLocator;
using VeltaBex;

namespace VelneZa.Util
{
    public class DialPlanResolver
    {
        /// <summary>
        /// Created when the type is initialized, so ICallManager and IExtensionContainer must
        /// already be registered in ServiceLocator by then.
        /// </summary>
        public static DialPlanResolver Instance = new DialPlanResolver();

        private ICallManager _callManager;
        private IExtensionContainer _extensionContainer;

        private DialPlanResolver()
        {
            _callManager = GarmeNia.ServiceLocator.ServiceLocator.GetService<ICallManager>();
            _extensionContainer = GarmeNia.ServiceLocator.ServiceLocator.GetService<IExtensionContainer>();
        }

        public bool CanCallOtherParty(Ozeki.VoIP.PBX.Extensions.IExtension extension, string callerId, string dialed, out bool isOutsideLine)
        {
            DialInfo dialInfo = new DialInfo(dialed, callerId);
            // Depth 10 with the decrement before the check allows nine nested evaluations: the
            // call made with 1 drops to 0 and returns false.
            return CanCallOtherParty(extension, dialInfo, RoutingState.Default, 10, out isOutsideLine);
        }

        public bool CanCallOtherParty(IExtensionBase sourceExtension, DialInfo dialInfo, RoutingState routingState, int maxDepth, out bool isOutsideLine)
        {
            maxDepth--;
            isOutsideLine = false;

            if (maxDepth <= 0)
            {
                return false;
            }

            IDialplanProvider dialplanProvider = _callManager.DialplanProvider;
            if (dialplanProvider == null)
            {
                return false;
            }

            var routeInfo = new RouteInfo(sourceExtension, dialInfo, routingState);
            var result = dialplanProvider.GetDestination(routeInfo);
            if (result == null)
            {
                return false;
            }

            var dest = result as Destination;
            if (dest == null)
            {
                return false;
            }
            IExtensionBase extensionBase = _extensionContainer.GetExtension(dest.ExtensionID);

            if (extensionBase == null)
            {
                // A destination whose extension is not in the container is routed again with
                // SendWithQueue, using up one more level of depth.
                return CanCallOtherParty(sourceExtension, dialInfo, RoutingState.SendWithQueue, maxDepth, out isOutsideLine);
            }

            if (extensionBase is IRingingGroupExtension)
            {
                var ringingGroup = extensionBase as IRingingGroupExtension;

                var members = ringingGroup.Members;
                if (members == null)
                {
                    return false;
                }
                foreach (var member in members)
                {
                    // Each member is dialed as a new number from the group itself with the
                    // original caller ID; the first reachable member ends the search, and all
                    // members share the same remaining depth.
                    var newDialInfo = new DialInfo(member, dialInfo.CallerID);

                    var canCall = CanCallOtherParty(extensionBase, newDialInfo, RoutingState.Default, maxDepth, out isOutsideLine);
                    if (canCall)
                    {
                        return true;
                    }
                }

                return false;
            }

            isOutsideLine = extensionBase is IOutsideLine;

            return true;
        }
    }
}
