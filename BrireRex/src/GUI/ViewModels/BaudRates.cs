/*
 * Baud rates offered in the UI; each member's numeric value is the rate itself, so
 * (int)BaudRates.br9600 gives 9600 with no lookup table, while the Display attribute supplies the
 * label shown.
 */
using System.ComponentModel.DataAnnotations;

namespace BrireRex.GUI.ViewModels
{
	public enum BaudRates
	{
        [Display(Name = "115200")]
        br115200 = 115200,
        [Display(Name = "9600")]
        br9600 = 9600,
        [Display(Name = "14400")]
        br14400 = 14400,
        [Display(Name = "19200")]
        br19200 = 19200,
        [Display(Name = "38400")]
        br38400 = 38400,
        [Display(Name = "56000")]
        br56000 = 56000,
        [Display(Name = "57600")]
        br57600 = 57600,
        [Display(Name = "230400")]
        br230400 = 230400,
        [Display(Name = "460800")]
        br460800 = 460800,
        [Display(Name = "921600")]
        br921600 = 921600,
	}
}
