/*
 * Carries a snapshot of processor, operating system, disk, memory, runtime and network details as
 * a data contract, with one serialized member per value. Nothing here gathers or checks the
 * values, so callers must set all of them.
 */
using System.Runtime.Serialization;

namespace VeltaBex.SystemStatus {
	/// <summary>
	/// Json format system preferences.
	/// </summary>
	[DataContract]
	public class SystemPreferences {
		[DataMember]
		public string ProcessorName { get; set; }

		[DataMember]
		public string OperatingSystemName { get; set; }

		[DataMember]
		public string OperatingSystemArchitecture { get; set; }

		[DataMember]
		public string OperatingSystemServicePack { get; set; }

		/// <summary>
		/// The disk and memory figures are ints, while CPU usage is a float and can hold fractions.
		/// </summary>
		[DataMember]
		public int FreeDiskSpaceMb { get; set; }

		[DataMember]
		public int TotalDiskSpaceMb { get; set; }

		[DataMember]
		public int ProcessMemoryUsageMb { get; set; }

		[DataMember]
		public int TotalMemoryMb { get; set; }

		[DataMember]
		public float ProcessCpuUsagePercent { get; set; }

		[DataMember]
		public string DotnetVersion { get; set; }

		[DataMember]
		public string LanguageInfoOutput { get; set; }

		[DataMember]
		public string NetworkInfoOutput { get; set; }

		[DataMember]
		public string TaskListOutput { get; set; }

		[DataMember]
		public string NetstatOutput { get; set; }

		[DataMember]
		public string IpConfigOutput { get; set; }

		[DataMember]
		public string RouteConfigOutput { get; set; }
	}
}
