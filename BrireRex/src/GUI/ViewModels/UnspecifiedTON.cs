/*
 * Data-contract enum; its 1 and 2 match the SMPP Ton International and National values.
 */
using System.Runtime.Serialization;

namespace BrireRex.GUI.ViewModels
{
	public enum UnspecifiedTON
	{
		[EnumMember]
		International = 1,
		[EnumMember]
		National = 2
	}
}
