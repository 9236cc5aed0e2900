/*
 * Contract for a provider extension that exposes its initialization State and phone numbers;
 * ISDNProviderState has Init, Failed and Success.
 */
using System.Collections.Generic;
using VeltaBex;
namespace ElraRio
{
    public interface IISDNProviderExtension : IOutsideLine, Ozeki.VoIP.PBX.Extensions.IExtension
    {
		ISDNProviderState State { get; }
        List<string> PhoneNumbers { get; }        
    }


    public enum ISDNProviderState
    {
        Init,
        Failed,
        Success
    }

}
