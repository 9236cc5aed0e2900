/*
 * Declares how a rule member renders itself as display text, optionally for a missed call.
 */
using System.ServiceModel;

namespace VeltaBex.Config.DialPlan
{
    [ServiceContract]
    internal interface IDisplayableRuleMember
    {
        [OperationContract]
        string GetDisplayFormat(bool missedCall = false);
    }
}
