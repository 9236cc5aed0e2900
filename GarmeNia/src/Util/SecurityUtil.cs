using System;
using System.ComponentModel.Composition;
using System.Security.Cryptography;
using System.Text;

namespace GarmeNia.Util
{
    /// <summary>
    /// The auth id is a random token made once per process run; GetMd gives its MD5 digest.
    /// </summary>
    [Export(typeof(ISecurityUtil))]
    public class SecurityUtil : ISecurityUtil
    {
        private static readonly string authId = Guid.NewGuid().ToString("N");

        public string GetAuthId()
        {
            return authId;
        }

        public string GetMd()
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(authId))).Replace("-", string.Empty);
            }
        }
    }
}
