/*
 * Character set choices for drivers; Default is ordinal zero.
 */
namespace BrireRex.Drivers.Configs.Types
{
	public enum Charset
	{
		Default,
		Gsm7Bit,
		Iso88591,
		Ucs2,
		Ia5Ao,
		Ia5At
	}
}
