namespace VelneZa.GUI.Views
{
    using System;
    using EltaTor.ConfigGenerator;

    /// <summary>The webphone type choice of the website webphone form, one radio button per type.</summary>
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/WebphoneType.cshtml")]
    public class WebphoneType : System.Web.Mvc.WebViewPage<ConfigGeneratorModel>
    {
        public override void Execute()
        {
            var selected = Convert.ToString(Model.property.GetValue(Model.OriginalModel, null));
            WriteLiteral("<label>Webphone type</label>\r\n");
            foreach (var name in Enum.GetNames(Model.property.PropertyType))
            {
                WriteLiteral("<label><input type=\"radio\" name=\""); Write(Model.id); WriteLiteral("\" value=\""); Write(name);
                WriteLiteral(name == selected ? "\" checked=\"checked\" /> " : "\" /> "); Write(name); WriteLiteral("</label>\r\n");
            }
        }
    }
}
