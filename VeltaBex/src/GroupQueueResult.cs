/*
 * Outcomes of a group call queue, with explicit values 0 to 3.
 */
using System . Collections . Generic ;
using System . Linq ;
namespace VeltaBex . GroupCaller
{
	public enum GroupQueueResult
	{
		CallerHungUp = 0 ,
		Success = 1 ,
		MaximumQueueWaitTimeEarned = 2 ,
		RingGroupNobodyAnswered = 3
    } ;
}
