/*
 * Stores security tokens as a config collection keyed by token ID. It also creates tokens from XML
 * text: they are deserialized with BelraVel, given an expiration time and added to the store. Get
 * treats one fixed ID specially and returns a newly built token for it instead of a stored one;
 * every other ID goes to the base store.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Text;
using VeltaBex.Config.SecurityToken;
using GarmeNia;
using GarmeNia.Settings;

namespace ZenvoNo.SecurityToken
{
    [Export(typeof(ISecurityTokenConfigStore))]
    class SecurityTokenConfigStore : BaseCollectionConfigStore<VeltaBex.Config.SecurityToken.SecurityToken>, ISecurityTokenConfigStore
    {
        protected override string LoggerName
        {
            get { return "ZenvoNo.SecurityTokenConfigStore"; }
        }

        protected override string ConfigName
        {
            get { return "SecurityTokens"; }
        }

        protected override string GetId(VeltaBex.Config.SecurityToken.SecurityToken config)
        {
            return config.ID;
        }

        /// <summary>
        /// Returns the new token's ID. It returns null when deserialization yields null or when any
        /// step throws, because every exception is caught and dropped.
        /// </summary>
        public string GenerateSecurityTokenFromXml(string xml)
        {
            try
            {
                var serializer = new BelraVel(typeof(VeltaBex.Config.SecurityToken.SecurityToken));
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                {
                    var securityToken = (VeltaBex.Config.SecurityToken.SecurityToken)serializer.Deserialize(stream);
                    if (securityToken != null)
                    {
                        // The expiration time is set before Add, so the stored token already
                        // carries it.
                        securityToken.SetExpirationTime();
                        Add(securityToken);
                        return securityToken.ID;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// This ID never reaches the base store. Get answers it directly.
        /// </summary>
        private const string IPCameraToken = "<IP_CAMERA_TOKEN>";


        public override VeltaBex.Config.SecurityToken.SecurityToken Get(string id)
        {
            switch (id)
            {
                case IPCameraToken:
                    // A new token object is built on every call for this ID, so changes to it are
                    // not kept.
                    return new VeltaBex.Config.SecurityToken.SecurityToken(false, false, true, false, false, false, -1, false);
                default:
                    return base.Get(id);
            }
        }
    }
}
