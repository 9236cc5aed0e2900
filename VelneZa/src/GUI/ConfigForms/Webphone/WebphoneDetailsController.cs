/*
 * Admin details page for webphone outside lines, exported through MEF both as the controller named
 * WebphoneDetails and as a breadcrumbs controller. The generic extension details base does the
 * work. The overrides supply the title, icon, config generator controller and example-solution
 * category, while the create and details actions only add breadcrumb attributes. The manage panel
 * gains two extra links.
 */
using System.Web.Mvc;
using VelneZa.GUI.ConfigForms.Webphone;
using VeltaBex.GUI.Extension;
using EltaTor;
using EltaTor.BreadCrumbs;
using EltaTor.ExampleSolutions;
using EltaTor.Templates.Details;
using EltaTor.Templates.Details.Items;
using System.ComponentModel.Composition;

namespace VelneZa.GUI.ConfigForms.Webphone {
  [ControllerExport(Name)]
  [Export(typeof(IBreadCrumbsController))]
  class WebphoneDetailsController : ExtensionDetailsController<VelneZa.Config.WebphoneConfig, IWebphoneGUIService>, IBreadCrumbsController {
    public const string Name = "WebphoneDetails";
    public const string BreadCrumbsName = "Webphone";

    protected override string ConfigControllerName {
      get { return "WebphoneExtensionConfigGenerator"; }
    }

    protected override SolutionCategory ExampleSolutionCategory {
      get { return SolutionCategory.WebphoneOutsideLine; }
    }

    protected override string MainTitle {
      get { return BreadCrumbsName; }
    }

    protected override string BasicImage {
      get {
        return "DllResources/VelneZa/GUI/Content/extension_webphone_plain.png";
      }
    }

    [BreadCrumbs("Install new outside line", "Webphone: Install new", ParentOfParent = "Outside lines")]
    public override ActionResult CreateNew() {
      return base.CreateNew();
    }

    [BreadCrumbs("Outside lines", BreadCrumbsName)]
    public override ActionResult DetailsIndex(string id, string subMenu = null) {
      return base.DetailsIndex(id, subMenu);
    }

    protected override ManageModel CreateManageModel(string id) {
      ManageModel manageModel = base.CreateManageModel(id);

      // Both links pass the line id as their route value.
      ActionLink generateHtmlActionLink = new ActionLink("Generate HTML", "GenerateHtml", "WebphoneGenerateHtml", new { id });
      generateHtmlActionLink.HtmlAttributes.Add("style", "font-weight:bold;color:blue;");
      ActionLink testWebphoneTestLink = new ActionLink("Test webphone", "TestWebphone", "WebphoneVisitor", new { id });
      testWebphoneTestLink.HtmlAttributes.Add("style", "font-weight:bold;color:green;");

      // Inserted at positions 1 and 2, so the base model needs at least one item; both links
      // follow it, HTML generation first, then the visitor controller's test page.
      manageModel.Items.Insert(1, new DetailsPanelLinkItem() {
        Name = "GenerateHtml",
        ActionLink = generateHtmlActionLink,
        Image = "~/DllResources/VelneZa/GUI/Content/generate_html.png"
      });
      manageModel.Items.Insert(2, new DetailsPanelLinkItem() {
        Name = "TestWebphone",
        ActionLink = testWebphoneTestLink,
        Image = "~/DllResources/VelneZa/GUI/Content/webphone_test.png"
      });

      return manageModel;
    }
  }
}
