/*
 * Exposes one static string, BaseDir, the app-relative views directory ~/GUI/Views/.
 */
using GarmeNia.WCF;
using EltaTor;
using VeltaBex.GUI.Abstract;
using VeltaBex.Message.SMS;
using GarmeNia.Util;
using PridaRa.Config;
using PridaRa;
using VeltaBex.GUI.Extension;

namespace BrireRex.GUI.ViewModels
{
	public class SMSViewConfig
	{
		public static string BaseDir = "~/GUI/Views/";
	}
}
