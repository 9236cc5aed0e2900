/*
 * Contract for SIP security tracking: it records and clears failed authentications and unanswered
 * challenges per extension and failed logins per credentials, and checks blocking by extension or
 * IP address, where the IP check also returns the matching blacklist entry.
 */
using ZenvoNo.GUI.Security.BlacklistEntry;
using GarmeNia;
using Ozeki.VoIP.PBX.Extensions;

namespace ZenvoNo.Security
{
	interface ISIPSecurityService
	{
		void AuthenticationFailed(ISIPExtension extension);
		void ClearAuthenticationFailed(ISIPExtension extension);
		void UnansweredChallengeRequest(ISIPExtension extension);
		void ClearUnansweredChallengeRequest(ISIPExtension extension);
		bool IsBlocked(ISIPExtension extension);
		bool IsBlocked(string ip_address, out BlacklistEntryConfig blocking_entry);
		void IncrementFailedLoginAttempt(LoginCredentials ip_address);
		void ClearFailedLoginAttempt(LoginCredentials ip_address);
	}
}
