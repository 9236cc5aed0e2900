/*
 * Builds one TLS certificate grid row from a stored config. A null Address is shown as ANY
 * ADDRESS, matching the form, and a Configure link opens the config generator's Index for this ID.
 */
using System;
using EltaTor.Templates.Grid;
using ZenvoNo.Config.TLS;
using System.Web.WebPages;
using EltaTor;
using EltaTor.Templates;

namespace ZenvoNo.GUI.TLSCertificates
{
    class TLSGridEntry : IGridControlItem
    {
        public TLSGridEntry(TLSCertificateConfig certificateConfig)
        {
            this.ID = certificateConfig.ID;
            this.Address = certificateConfig.Address;
            if (this.Address == null)
            {
                this.Address = "ANY ADDRESS";
            }
            this.ConfigLink = new ActionLink("Configure", "Index", TLSCertificateConfigGenerator.Name, new { id = this.ID });
        }

        public string ID 
        { 
            get;
            set;
        }
        
        public string Address
        {
            get;
            set;
        }

        public ActionLink ConfigLink
        {
            get;
            set;
        }
    }
}
