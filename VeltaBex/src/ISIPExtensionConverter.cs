/*
 * Declares a conversion from one SIP extension to another SIP extension.
 */
using Ozeki.VoIP.PBX.Extensions;

namespace VeltaBex
{
public interface ISIPExtensionConverter
{
    ISIPExtension ConvertSIPExtension(ISIPExtension sipExtension);
}
}
