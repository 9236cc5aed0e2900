/*
 * Pairs a MAC value with its manufacturer's company, country and address as a data contract of
 * four serialized strings.
 */
using System.Runtime.Serialization;

namespace VeltaBex.Telephones {
	[DataContract]
	public class MacManufacturer {
		public MacManufacturer(string manufacturerMac, string manufacturerCompany, string manufacturerCountry, string manufacturerAddress) {
			ManufacturerMac = manufacturerMac;
			ManufacturerCountry = manufacturerCountry;
			ManufacturerAddress = manufacturerAddress;
			ManufacturerCompany = manufacturerCompany;
		}

		/// <summary>
		/// Leaves all four strings null until they are set or deserialized.
		/// </summary>
		public MacManufacturer() {
		}

		[DataMember]
		public string ManufacturerCompany { get; set; }

		[DataMember]
		public string ManufacturerMac { get; set; }

		[DataMember]
		public string ManufacturerAddress { get; set; }

		[DataMember]
		public string ManufacturerCountry { get; set; }
	}
}
