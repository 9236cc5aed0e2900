// Stands in for the ExpressionSerialization library (LINQ expression trees to XML), which no
// registry serves. OPSSDKPlugin's ConfigurationManager only names the type: CreateSerializer returns null
// and nothing calls it, so the stand-in has no members.
namespace ExpressionSerialization
{
    public class ExpressionSerializer
    {
    }
}
