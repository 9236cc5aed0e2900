/*
 * Lists the visitor details a form can ask for, with Display names giving the labels shown in the
 * configuration interface.
 */
using System.ComponentModel.DataAnnotations;
using EltaTor.ConfigGenerator.Attributes;

namespace VelneZa.Config
{
    public enum InputField
    {
        [Display(Name = "Visitor name")]
        VisitorName,
        [Display(Name = "Visitor e-mail")]
        VisitorEmail,
        [Display(Name = "Visitor company")]
        VisitorCompany,
        [Display(Name = "Visitor website")]
        VisitorWebsite,
    }
}
