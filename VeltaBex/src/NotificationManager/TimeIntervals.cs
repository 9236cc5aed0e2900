/*
 * Selectable time intervals whose Display names give the labels shown to users.
 */
using System.ComponentModel.DataAnnotations;

namespace VeltaBex.NotificationManager
{
    /// <summary>
    /// Enum value that describes the time intervals
    /// </summary>
    public enum TimeIntervals
    {
        /// <summary>
        /// Values are ordinals 0 to 6, not durations: TenMinutes is 1 and OneDay is 6.
        /// </summary>
        [Display(Name = "1 minute")]
        OneMinute,

        [Display(Name = "10 minutes")]
        TenMinutes,

        [Display(Name = "30 minutes")]
        ThirtyMinutes,

        [Display(Name = "1 hour")]
        OneHour,

        [Display(Name = "3 hours")]
        ThreeHours,
  
        [Display(Name = "10 hours")]
        TenHours,
        
        [Display(Name = "1 day")]
        OneDay
    }
}
