/*
 * Which end to allocate ids from; Top is 0 and Bottom is 1.
 */
namespace VeltaBex . Helpers
{
	public enum NumberAllocateDirection
	{
		Top ,
		Bottom
	}
}
