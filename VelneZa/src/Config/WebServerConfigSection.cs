/*
 * Holds the webphone configuration section name as a constant.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using GarmeNia.Settings;

namespace VelneZa.Config {
  class WebServerConfigSection {
    public const string ConfigSectionName = "Webphone";
  }
}
