/*
 * Config model carrying a ConfigHeader, marked ScaffoldColumn(true) for scaffolding.
 */
using System.ComponentModel.DataAnnotations;
namespace VeltaBex . GUI . ConfigGenerator
{
	public interface IConfigModel
	{
		[ScaffoldColumn(true)]
		ConfigHeader Header { get; set; }
	}
}
