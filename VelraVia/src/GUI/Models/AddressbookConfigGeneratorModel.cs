using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using EltaTor.ConfigGenerator.Attributes;

namespace VelraVia.GUI.Models
{
    /// <summary>
    /// Form model for the addressbook settings; the attributes decide the page, group and label
    /// each property is shown under.
    /// </summary>
    class AddressbookConfigGeneratorModel : IConfigModel
    {
        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>The header.</value>
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether detailed information of the caller should be displayed in the call history entry list.
        /// </summary>
        /// <value>
        /// <b>true</b> if caller details should be displayed in the call history; otherwise, <b>false</b>.
        /// </value>
        [Display(Name = "Integrate into call history")]
        [Page("Integration")]
        [Group("Call history Integration",
            @"If this option is enabled, Ozeki Phone System XE will display the detailed contact information " +
            @"for call history entries in the call history.")]
        public bool IntegrateWithCallHistory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether detailed information of the caller/callee should be included in the dial plan.
        /// </summary>
        /// <value>
        /// <b>true</b> if we want to integrate with dial plan; otherwise, <b>false</b>.
        /// </value>
        [Display(Name = "Integrate into dial plan")]
        [Group("Dial plan integration",
            @"If this option is enabled, Ozeki Phone System XE will replace the caller ID with " +
            @"the pattern specified during call routing.")]
        public bool IntegrateWithDialPlan { get; set; }

        /// <summary>
        /// Gets or sets the caller ID pattern.
        /// </summary>
        /// <value>The caller ID pattern.</value>
        [Display(Name = "Caller ID pattern",
            Description = @"The following parameters can be used here: $FirstName, $LastName, $Company, $Extra, $BusinessTel, $HomeTel, " +
                          @"$OtherTel, $MobileTel, $Fax, $BusinessEmail, $HomeEmail, $OtherEmail, $BusinessAddress, $HomeAddress, " +
                          @"$OtherAddress, $FullName, $PhoneNumber, $Email")]
        public string CallerIdPattern { get; set; }
    }
}
