// Stand-in for the maker's SIP/media engine (VoIPSDK): namespaces that the project's files import but take no
// type from. A namespace exists for the compiler only if it holds a type, so each holds an empty NamespaceDoc.

namespace Ozeki.VoIP.Media { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.Media.Profile { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.SDK { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.RTP { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.SDP { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.PBX.Logging { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.PBX.Util { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.PBX.Rules { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.PBX.Accounts { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.PBX.Call { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.PBX.Calls { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.PBX.Config { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.PBX.Services.ContactService { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.SIP.Client { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.VoIP.SIP.Cluster { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.Common.MEF { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace Ozeki.Network.Nat { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace VoIPSDK.Models { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
namespace VoIPSDK.Models.ClientConfig { /// <summary>Imported by the project; no type of it is used.</summary>
    public static class NamespaceDoc { } }
