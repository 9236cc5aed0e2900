/*
 * Serial speed choices; members hold ordinals 0 to 9, not rates.
 */
namespace BrireRex.Drivers.Configs.Types
{
	public enum BaudRates
	{		
        Br9600, 
        Br14400, 
        Br19200,
        Br38400, 
        Br56000,
        Br57600, 
        Br115200, 
        Br230400,   
        Br460800,   
        Br921600
	}
}
