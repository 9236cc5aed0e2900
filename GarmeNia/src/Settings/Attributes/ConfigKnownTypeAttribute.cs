using System;

namespace GarmeNia.Settings.Attributes
{
	/// <summary>
	/// Defines known serialization type for an config class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class ConfigKnownTypeAttribute : Attribute
	{
		/// <summary>
		/// Defines known serialization type for an config class.
		/// </summary>
		/// <param name="knowType"></param>
		public ConfigKnownTypeAttribute(Type knowType)
		{
			// AllowMultiple permits several of these attributes on one config class, one per known
			// type.
			KnowType = knowType;
		}

		/// <summary>
		/// The know serialization type.
		/// </summary>
		public Type KnowType { get; private set; }
	}
}
