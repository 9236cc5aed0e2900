namespace ZenvoNo.GUI.Views
{
	using System;
	using System.Collections.Generic;
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Routing;
	using System.Web.Security;
	using System.Web.UI;
	using VeltaBex.Config.SIP;
	using VeltaBex.GUI;
	using EltaTor.ConfigGenerator;
	using EltaTor.ConfigGenerator.Extensions;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "1.5.4.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/SIPMapping.cshtml")]
	public class SIPMapping : System.Web.Mvc.WebViewPage<EltaTor.ConfigGenerator.ConfigGeneratorModel>
	{
        public SIPMapping()
		{
		}
		public override void Execute()
		{
WriteLiteral("<link rel=\"stylesheet\" href=\"/DllResources/ZenvoNo/GUI/Content/Styles/sipmapping.css\" />\r\n\r\n");

  
    SIPMappingViewModel model = Model.property.GetValue<SIPMappingViewModel>(Model.OriginalModel);
    SIPMappingConfig mapping = model.MappingConfig;
    List<SIPMappingProperty> properties = model.Properties;

    Type enumType = typeof(SIPHeaderPart);
    Type propertyType = typeof(SIPMappingProperty);

    string mappingId = "mapping_" + Model.property.Name;

WriteLiteral("\r\n<div class=\"mapping\" id=\"");

Write(mappingId);

WriteLiteral("\">\r\n    <input type=\"hidden\" name=\"");

Write(Model.property.Name);

WriteLiteral("\" value=\"\"/>\r\n    <div class=\"controls\">\r\n        <div class=\"selects\">\r\n  " +
"          <div class=\"label\">SIP field:</div> <select class=\"sipField\" onchan" +
"ge=\"voipMapper.onSipFieldChanged(\'");

Write(mappingId);

WriteLiteral("\')\">\r\n");

  
                    foreach (object tagType in Enum.GetValues(enumType))
                    {
                        string enumTypeStr = tagType.ToString();
                        string enumTypeDisplayName = enumType.GetEnumDisplayName(enumTypeStr);

WriteLiteral("                        <option value=\"");

                             Write(enumTypeStr);

WriteLiteral("\">");

                                          Write(enumTypeDisplayName);

WriteLiteral("</option>\r\n");

  
                    }
                
WriteLiteral("            </select>\r\n\r\n            <select class=\"voipProperty\" onch" +
"ange=\"voipMapper.onVoipPropertyChanged(\'");

Write(mappingId);

WriteLiteral("\')\">\r\n");

  
                    foreach (var tagType in properties)
                    {
                        string value = tagType.ToString();
                        string displayName = propertyType.GetEnumDisplayName(tagType.ToString());

WriteLiteral("                        <option value=\"");

                             Write(value);

WriteLiteral("\">");

                                    Write(displayName);

WriteLiteral("</option>\r\n");

  
                    }
                
WriteLiteral("            </select>\r\n\r\n            <input type=\"text\" id=\"customValue\"" +
" class=\"hidden\" />\r\n        </div>\r\n        <div class=\"controlbuttons\">\r\n   " +
"         <button type=\"button\" onclick=\"voipMapper.addNewMap(\'");

Write(mappingId);

WriteLiteral("\'); return false;\">Add/Update</button>\r\n            ");

WriteLiteral("\r\n        </div>\r\n    </d" +
"iv>\r\n    <div class=\"mappings\">\r\n        <table class=\"mappingTable\">\r\n    " +
"        <thead>\r\n                <tr class=\"thRow\">\r\n                    <th>" +
"\r\n                        <p>SIP Field</p>\r\n                        <span cla" +
"ss=\"imgSpan\">\r\n                            <img src=\"/Content/_images/help." +
"png\" alt=\"SIP field\" title=\"This value specifies which part of the SIP messag" +
"e will be set to the corresponding VoIP property.\" />\r\n                    " +
"    </span>\r\n                    </th>\r\n                    <th>\r\n          " +
"              <p>VoIP Property</p>\r\n                        <span class=\"imgS" +
"pan\">\r\n                            <img src=\"/Content/_images/help.png\" alt=" +
"\"VoIP property\" title=\"This value specifies which VoIP property value will be" +
" used in the SIP message for the corresponding SIP header.\" />\r\n              " +
"          </span>\r\n                    </th>\r\n                    <th>\r\n      " +
"                  <p>Custom Value</p>\r\n                        <span class=\"im" +
"gSpan\">\r\n                            <img src=\"/Content/_images/help.png\" al" +
"t=\"Custom value\" title=\"If the VoIP property is set to use a custom value, th" +
"is value will be used in the SIP message for the corresponding SIP header.\" />\r" +
"\n                        </span>\r\n                    </th>\r\n                    <th>\r" +
"\n                        <p>Actions</p>\r\n                        <span class=\"i" +
"mgSpan\">\r\n                            <img src=\"/Content/_images/help.png\" alt" +
"=\"Actions\" title=\"These actions allow you to edit or delete this specific SIP " +
"mapping. Please be advised that modifying the SIP mappings set by the chosen VoI" +
"P provider template can cause this VoIP provider to malfunction.\" />\r\n         " +
"               </span>\r\n                    </th>\r\n                </tr>\r\n   " +
"         </thead>\r\n            <tbody>\r\n");

  
                int i = 0;
                foreach (var tag in mapping.Mappings)
                {
                    string rowId = mappingId + "_" + tag.Header;
                    string headerValue = enumType.GetEnumDisplayName(tag.Header.ToString());
                    string propertyValue = propertyType.GetEnumDisplayName(tag.Property.ToString());

WriteLiteral("                        <tr class=\"row\" id=\"");

                                  Write(rowId);

WriteLiteral("\">\r\n                            <td onclick=\"voipMapper.selectMap(\'");

                                                    Write(mappingId);

WriteLiteral("\', \'");

                                                                 Write(rowId);

WriteLiteral("\')\" data-value=\"");

                                                                                        Write(tag.Header);

WriteLiteral("\">");

                                                                                                         Write(headerValue);

WriteLiteral("</td>\r\n                            <td onclick=\"voipMapper.selectMap(\'");

                                                    Write(mappingId);

WriteLiteral("\', \'");

                                                                 Write(rowId);

WriteLiteral("\')\" data-value=\"");

                                                                                        Write(tag.Property);

WriteLiteral("\">");

                                                                                                          Write(propertyValue);

WriteLiteral("</td>\r\n                            <td onclick=\"voipMapper.selectMap(\'");

                                                    Write(mappingId);

WriteLiteral("\', \'");

                                                                 Write(rowId);

WriteLiteral("\')\" data-value=\"");

                                                                                        Write(tag.CustomValue);

WriteLiteral("\">");

                                                                                                            Write(tag.CustomValue);

WriteLiteral("</td>\r\n                            <td>\r\n                                <a hre" +
"f=\"javascript: voipMapper.selectMap(\'");

                                                           Write(mappingId);

WriteLiteral("\', \'");

                                                                        Write(rowId);

WriteLiteral("\');\">Edit</a>\r\n                                &nbsp;\r\n                       " +
"         <a href=\"javascript: voipMapper.deleteMap(\'");

                                                         Write(mappingId);

WriteLiteral("\', \'");

                                                                      Write(rowId);

WriteLiteral("\');\">Delete</a>\r\n                            </td>\r\n                        " +
"</tr>\r\n");

  
                    i++;
                }
            
WriteLiteral("            </tbody>\r\n        </table>\r\n    </div>\r\n</div>\r\n\r\n");

		}
	}
}
