using System.ComponentModel.DataAnnotations;
using System.Web;
using GarmeNia.Logger;
using GarmeNia.Settings;
using GarmeNia.VoIPFramework.Extensions;

namespace VelneZa.Config {
  class WebServerConfigSection {
    public const string ConfigSectionName = "Webphone";
  }
}
