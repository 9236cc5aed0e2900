/*
 * Webphone extension variant: with keypad or developer friendly.
 */
namespace OPSSDKCommon.Model.Config
{
    public enum WebphoneExtensionType : int
    {
        WebphoneWithKeypad = 0,
        DeveloperFriendly = 1
    }
}
