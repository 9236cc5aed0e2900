/*
 * Names the two kinds of PEM content handled: certificates and RSA private keys.
 */
namespace ZenvoNo.TLS
{
	public enum PemStringType
	{
		Certificate,

		RsaPrivateKey,
	}
}
