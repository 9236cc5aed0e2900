namespace IP_Camera.GUI.Views
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/GUI/Views/ShowIPCamera.cshtml")]
    public class ShowIPCamera : System.Web.Mvc.WebViewPage<dynamic>
    {

public ShowIPCamera()
{
}

public override void Execute()
{
WriteLiteral("    <script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n        var cameraAddress = \"");

            
             Write(Html.Raw(Model.PBXAddress));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n        var dialedNumber = \"");

            
             Write(Html.Raw(Model.IPCameraPhoneNumber));

            
            #line default
            #line hidden
WriteLiteral("\";\r\n    </script>\r\n");

WriteLiteral("\r\n\r\n<link");

WriteLiteral(" href=\"/DllResources/IP_Camera/GUI/Content/ipcamera.css\"");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(" rel=\"stylesheet\"");

WriteLiteral(">\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(" src=\"/DllResources/IP_Camera/GUI/Scripts/ipcamera.js\"");

WriteLiteral("></script>\r\n\r\n<div");

WriteLiteral(" class=\"CameraTitleDiv\"");

WriteLiteral(">\r\n    <p");

WriteLiteral(" id=\"CameraTitle\"");

WriteLiteral(">Displaying CCTV Camera image.</p>\r\n    <p");

WriteLiteral(" id=\"CameraStateParagraph\"");

WriteLiteral("></p>\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"CameraDisplayBox\"");

WriteLiteral(" class=\"CameraDisplayBox\"");

WriteLiteral(">\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"PTZControl\"");

WriteLiteral(" class=\"PTZControl hidden\"");

WriteLiteral(">\r\n    <table");

WriteLiteral(" id=\"PTZTable\"");

WriteLiteral(">\r\n        <tr>\r\n            <td>\r\n                <img");

WriteLiteral(" id=\"LU\"");

WriteLiteral(" class=\"PTZButton\"");

WriteLiteral(" src=\"/DllResources/IP_Camera/GUI/Content/Buttons/control_button_topleft.png\"");

WriteLiteral(" onmousedown=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button" +
"_topleft_hover.png\'\"");

WriteLiteral(" onmouseup=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_t" +
"opleft.png\'\"");

WriteLiteral(" onclick=\"CameraHandler.moveCamera(MoveDirection.LeftUp)\"");

WriteLiteral(" /></td>\r\n            <td>\r\n                <img");

WriteLiteral(" id=\"Up\"");

WriteLiteral(" class=\"PTZButton\"");

WriteLiteral(" src=\"/DllResources/IP_Camera/GUI/Content/Buttons/control_button_top.png\"");

WriteLiteral(" onmousedown=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button" +
"_top_hover.png\'\"");

WriteLiteral(" onmouseup=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_" +
"top.png\'\"");

WriteLiteral(" onclick=\"CameraHandler.moveCamera(MoveDirection.Up)\"");

WriteLiteral(" /></td>\r\n            <td>\r\n                <img");

WriteLiteral(" id=\"RU\"");

WriteLiteral(" class=\"PTZButton\"");

WriteLiteral(" src=\"/DllResources/IP_Camera/GUI/Content/Buttons/control_button_topright.png\"");

WriteLiteral(" onmousedown=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button" +
"_topright_hover.png\'\"");

WriteLiteral(" onmouseup=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_" +
"topright.png\'\"");

WriteLiteral(" onclick=\"CameraHandler.moveCamera(MoveDirection.RightUp)\"");

WriteLiteral(" /></td>\r\n            <td");

WriteLiteral(" rowspan=\"3\"");

WriteLiteral(">\r\n                <button");

WriteLiteral(" id=\"SetHomePosition\"");

WriteLiteral(" class=\"SetHomeButton\"");

WriteLiteral(" onclick=\"CameraHandler.setHomePosition()\"");

WriteLiteral(">Set Home</button></td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <im" +
"g");

WriteLiteral(" id=\"Left\"");

WriteLiteral(" class=\"PTZButton\"");

WriteLiteral(" src=\"/DllResources/IP_Camera/GUI/Content/Buttons/control_button_left.png\"");

WriteLiteral(" onmousedown=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_" +
"left_hover.png\'\"");

WriteLiteral(" onmouseup=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_le" +
"ft.png\'\"");

WriteLiteral(" onclick=\"CameraHandler.moveCamera(MoveDirection.Left)\"");

WriteLiteral(" /></td>\r\n            <td>\r\n                <img");

WriteLiteral(" id=\"Home\"");

WriteLiteral(" class=\"PTZButton\"");

WriteLiteral(" src=\"/DllResources/IP_Camera/GUI/Content/Buttons/control_button_home.png\"");

WriteLiteral(" onmousedown=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_" +
"home_hover.png\'\"");

WriteLiteral(" onmouseup=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_ho" +
"me.png\'\"");

WriteLiteral(" onclick=\"CameraHandler.goToHomePosition()\"");

WriteLiteral(" /></td>\r\n            <td>\r\n                <img");

WriteLiteral(" id=\"Right\"");

WriteLiteral(" class=\"PTZButton\"");

WriteLiteral(" src=\"/DllResources/IP_Camera/GUI/Content/Buttons/control_button_right.png\"");

WriteLiteral(" onmousedown=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_" +
"right_hover.png\'\"");

WriteLiteral(" onmouseup=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_r" +
"ight.png\'\"");

WriteLiteral(" onclick=\"CameraHandler.moveCamera(MoveDirection.Right)\"");

WriteLiteral(" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <img");

WriteLiteral(" id=\"LD\"");

WriteLiteral(" class=\"PTZButton\"");

WriteLiteral(" src=\"/DllResources/IP_Camera/GUI/Content/Buttons/control_button_bottomleft.png\"");

WriteLiteral(" onmousedown=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button" +
"_bottomleft_hover.png\'\"");

WriteLiteral(" onmouseup=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_b" +
"ottomleft.png\'\"");

WriteLiteral(" onclick=\"CameraHandler.moveCamera(MoveDirection.LeftDown)\"");

WriteLiteral(" /></td>\r\n            <td>\r\n                <img");

WriteLiteral(" id=\"Down\"");

WriteLiteral(" class=\"PTZButton\"");

WriteLiteral(" src=\"/DllResources/IP_Camera/GUI/Content/Buttons/control_button_bottom.png\"");

WriteLiteral(" onmousedown=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button" +
"_bottom_hover.png\'\"");

WriteLiteral(" onmouseup=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_" +
"bottom.png\'\"");

WriteLiteral(" onclick=\"CameraHandler.moveCamera(MoveDirection.Down)\"");

WriteLiteral(" /></td>\r\n            <td>\r\n                <img");

WriteLiteral(" id=\"RD\"");

WriteLiteral(" class=\"PTZButton\"");

WriteLiteral(" src=\"/DllResources/IP_Camera/GUI/Content/Buttons/control_button_bottomright.png\"");

WriteLiteral(" onmousedown=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button" +
"_bottomright_hover.png\'\"");

WriteLiteral(" onmouseup=\"this.src=\'/DllResources/IP_Camera/GUI/Content/Buttons/control_button_b" +
"ottomright.png\'\"");

WriteLiteral(" onclick=\"CameraHandler.moveCamera(MoveDirection.RightDown)\"");

WriteLiteral(" /></td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n");

        }
    }
}
#pragma warning restore 1591
