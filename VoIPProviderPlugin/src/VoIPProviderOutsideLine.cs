/*
 * Wraps a SIP client extension as the outside line for one configured provider and manages
 * registration retries. The constructor and Modify copy the provider's settings into an outbound
 * mapper and into the client's inbound mapping. The registration state handler starts a one-shot
 * 60 second timer after certain errors and stops it on any non-error state. When the timer fires,
 * the line raises ReRegisterRequest rather than registering itself. One lock guards the timer, the
 * closed flag and the mappings, and Close detaches handlers and disposes the timer before closing
 * the base wrapper.
 */
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions.SIP;
using VoIPProviderPlugin.Config;
using VoIPProviderPlugin.GUI;
using Ozeki.VoIP.SIP;
using VeltaBex.Config.SIP;
using Ozeki.VoIP.PBX.Extensions;
using System;
using System.Collections.Generic;
using System.Timers;
using Ozeki.Network.Nat;
using VoIPProviderPlugin.Log;
using GarmeNia;

namespace VoIPProviderPlugin
{
	internal class VoipProviderOutsideLine : SIPClientWrapper, VeltaBex.IOutsideLine
	{
		ILog logger;
		OutboundSIPMapper outboundSIPMapper;
		VoIPProviderConfig config;
		Timer timer;
		object sync;
		bool closed;

		public event EventHandler ReRegisterRequest;

		public VoipProviderOutsideLine(VoIPProviderConfig config, ISIPClientExtension sipClient)
			: base(sipClient)
		{
			this.LineId = config.ID;
			this.config = config;
			sync = new object();
			outboundSIPMapper = new OutboundSIPMapper();
			sipClient.BaseConfig.OutboundCallMapping = outboundSIPMapper;
			sipClient.RegistrationStateChanged += sipClient_RegistrationStateChanged;

            // AutoReset is false, so each qualifying registration error arms exactly one retry
            // request 60 seconds later.
            timer = new Timer(60000.0);
            timer.AutoReset = false;
			timer.Elapsed += timer_Elapsed;

			Modify(config);
			logger = LogManager.GetLogger(VoIPExtensionProvider.GetLoggerId(config.ID));
		}

		void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			lock(sync)
			{
				// Close sets closed under the same lock, so an elapse that races with closing
				// raises no request once the line is closed.
				if (closed) return;
				OnReRegisterRequest();
			}
		}

        void sipClient_RegistrationStateChanged(object sender, RegistrationStateChangedArgs e)
		{
			lock(sync)
			{
				if (e.State == RegState.Error)
				{
                    logger.LogWithCode(LogCodes.ErrorOccurred, ExtensionID, e.Error, e.ReasonPhrase);
					// Only these five errors arm the retry timer; any other error is logged and
					// leaves the timer as it was.
					if (e.Error == RegError.AlreadyLeft ||
						e.Error == RegError.ServiceUnavailable ||
						e.Error == RegError.ServiceResourceMissing ||
						e.Error == RegError.Busy ||
						e.Error == RegError.Timeout)
					{
						// The timer is null once Close has run.
						if (timer != null)
						{
						    logger.LogWithCode(LogCodes.INFO_REREGISTER_TIMER, timer.Interval / 1000);
                            timer.Start();
						}
					}
				}
				else
				{
				    logger.LogWithCode(LogCodes.InfoStateChanged, ExtensionID, e.State);
					// Any state other than Error, such as a successful registration, cancels a
					// pending retry.
					if (timer != null && timer.Enabled)
					{
						logger.DebugFormat("Stopping registration retry timer.");
						timer.Stop();
					}
				}
			}
		}

		#region IOutsideLine interface

		public string LineId { get; private set; }

		public IEnumerable<string> GetPhoneNumbers()
		{
            return new List<string>();
		}

		#endregion
		
		#region IExtensionBase interface

		public override string ExtensionID
		{
			get { return LineId; }
		}

		public override string Type
		{
			get { return "VoIPProvider"; }
		}

		#endregion

		#region Closing

		public bool Closing
		{
			get;
			set;
		}

		#endregion

		protected override void OnCalled(ISessionCall call, ISessionCall caller)
		{
            logger.LogWithCode(LogCodes.InfoOutgoingCallFromExtension, caller.Owner.ExtensionID,LineId,call.DialInfo.CallerID,call.DialInfo.Dialed);

			base.OnCalled(call, caller);
		}

		public override void Close()
		{
			lock(sync)
			{
				logger.DebugFormat("Closed.");
				closed = true;
				this.SIPClient.RegistrationStateChanged -= sipClient_RegistrationStateChanged;
				Closing = false;
				timer.Elapsed -= timer_Elapsed;
				timer.Stop();
				timer.Dispose();
				timer = null;
			}
			base.Close();
		}

		/// <summary>
		/// The service calls this when a configuration change does not need the line rebuilt. It
		/// swaps the config and rewrites every mapper field inside the lock, so other locked
		/// sections see the fields change together.
		/// </summary>
		public void Modify(VoIPProviderConfig config)
		{
			lock (sync)
			{
				this.config = config;
				outboundSIPMapper.Mappings = config.OutboundParameterMapping;
				outboundSIPMapper.GatewayAddress = config.Domain;
				outboundSIPMapper.Username = config.Username;
				outboundSIPMapper.AuthName = config.AuthName;
                outboundSIPMapper.LineId = config.ID;
	            this.SIPClient.BaseConfig.InboundCallMapping = config.InboundParameterMapping.ToInboundCallMapping();
			}
		}

		void OnReRegisterRequest()
		{
			var handler = ReRegisterRequest;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
