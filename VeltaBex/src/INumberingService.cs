/*
 * Finds the first free id, allocating from Bottom unless Top is given.
 */
namespace VeltaBex . Helpers
{
	public interface INumberingService
	{
		string GetFirstAvailableID ( NumberAllocateDirection allocateDirection = NumberAllocateDirection . Bottom ) ;
	}
}
