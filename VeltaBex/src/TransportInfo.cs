/*
 * Identifies one listening point by address, transport type and port. Value equality over all
 * three fields lets instances be compared, or used as dictionary and set keys through IEquatable.
 */
using System;

using Ozeki.Network;

namespace VeltaBex {
	/// <summary>
	/// This class represents all listened points and transports the application using
	/// </summary>
	public class TransportInfo : IEquatable<TransportInfo> {
		public TransportInfo(string listenedAddress, TransportType transportType, int port) {
			ListenedAddress = listenedAddress;
			TransportType = transportType;
			Port = port;
		}

		public string ListenedAddress { get; private set; }
		public TransportType TransportType { get; private set; }
		public int Port { get; private set; }

		public bool Equals(TransportInfo other) {
			if (other == null) {
				return false;
			}

			// The string == here compares addresses ordinally and is case-sensitive.
			return other.TransportType == TransportType && other.Port == Port && other.ListenedAddress == ListenedAddress;
		}

		public override int GetHashCode() {
			// Sums the three hashes, so equal instances always hash alike; a null ListenedAddress
			// makes this throw.
			return ListenedAddress.GetHashCode() + Port.GetHashCode() + TransportType.GetHashCode();
		}
	}
}
