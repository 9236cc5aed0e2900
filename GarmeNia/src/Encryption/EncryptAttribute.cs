/*
 * Declares a marker attribute, with no data, for properties and fields.
 */
using System;

namespace GarmeNia.Encryption
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public class EncryptAttribute : Attribute
	{
		public EncryptAttribute()
		{
			
		}
	}
}
