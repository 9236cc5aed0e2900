/*
 * Contract for a source of TLS certificate info that raises an event when its certificates change.
 */
using System;
using System.Collections.Generic;
using ZenvoNo.TLS;
using Ozeki.VoIP.PBX.Configuration;

namespace ZenvoNo.TLS
{
	interface ITLSCertificateContainer
	{
		event EventHandler CertificatesChanged;
		List<CertificateInfo> GetCertificates();
	}
}
