/*
 * Forwards server call creation to an inner call factory that is set at runtime, and is exported
 * through MEF both as itself and as IPBXCallFactory, so callers reach whichever factory was
 * installed last.
 */
using System.ComponentModel.Composition;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Services;

namespace ZenvoNo
{
    [Export(typeof(PBXCallFactory))]
    [Export(typeof(IPBXCallFactory))]
    class PBXCallFactory : IPBXCallFactory
    {
        private IPBXCallFactory pbxCallFactory;

        public void SetCurrentPBXCallFactory(IPBXCallFactory pbxCallFactory)
        {
            this.pbxCallFactory = pbxCallFactory;
        }

        public IPBXCall CreateServerCall(IExtensionBase extension, string dialedNumber)
        {
            // Until SetCurrentPBXCallFactory supplies a factory, both overloads return null
            // instead of a call.
            if (pbxCallFactory == null)
            {
                return null;
            }
            
            return pbxCallFactory.CreateServerCall(extension, dialedNumber);
        }


        public IPBXCall CreateServerCall(IExtensionBase extension, DialParameters dialParams)
        {
            if (pbxCallFactory == null) {
                return null;
            }

            return pbxCallFactory.CreateServerCall(extension, dialParams);
        }
    }
}
