/*
 * Backs the message template grid: it lists templates page by page through the template WCF
 * service and serves the edit dialog and its save action. GetTemplateDetails and SaveTemplate both
 * look up the extension's own template first. If there is none, they fall back to the default
 * template with the same id, then bind the extension id to it. Grid rows are
 * MessageTemplateGridDisplayItem objects, whose Name, Description and Edit properties the column
 * definitions bind by name.
 */
using System.Collections.Generic;
using EltaTor.Templates.Grid;
using EltaTor.Templates;
using EltaTor.Templates.Listview;
using EltaTor;
using VeltaBex.Message.MessageTemplate;
using System.Web.Mvc;
using VeltaBex;

namespace ZenvoNo.GUI.Message
{
    [ControllerExport(Name = MessageTemplateGridController.Name)]
    class MessageTemplateGridController : GenericGridController<MessageTemplateGridFilterProperties>
    {
        private IMessageTemplateService templateService;
        public const string Name = "MessageTemplateGrid";
        public MessageTemplateGridController()
            : base()
        {
            // The WCF client is created once per controller instance and shared by every action.
            this.templateService = this.CreateWCFService<IMessageTemplateService>();
        }
        [HttpPost]
        public ViewResult GetTemplateDetails(string extensionId, string templateId)
        {
            MessageTemplate template = this.templateService.GetMessageTemplate(extensionId, templateId) ?? this.templateService.GetDefaultMessageTemplate(templateId);
            template.SetExtensionId(extensionId);
            // Before the view is rendered, parameter values are taken from a message built on the
            // system extension, with null for its other two arguments.
            template.SetMessageParameterValues(new Ozeki.VoIP.Message(SystemExtension.Instance, null, null));
            return this.View("~/GUI/Views/MessageTemplateDetails.cshtml", template);
        }
        [HttpPost]
        [ValidateInput(false)]
        public JsonResult SaveTemplate(FormCollection collection)
        {
            var templateId = collection["TemplateId"];
            var extensionId = collection["ExtensionId"];
            // This is the same lookup as in GetTemplateDetails: the extension's template if one
            // exists, otherwise the default template with this id. That template then receives the
            // extension id and the posted content and subject.
            MessageTemplate template = this.templateService.GetMessageTemplate(extensionId, templateId)
                                ?? this.templateService.GetDefaultMessageTemplate(templateId);
            template.SetExtensionId(extensionId);
            template.SetTemplateContent(collection["TemplateContent"]);
            template.SetTemplateSubject(collection["TemplateSubject"]);
            this.templateService.SetMessageTemplate(template);
            // An empty JSON object signals completion; nothing from the saved template is sent
            // back.
            return this.Json(new { });
        }
        protected override GridDisplayProperties CreateDisplayProperties(MessageTemplateGridFilterProperties filters)
        {
            return new GridDisplayProperties
            {
                CanCheckItems = false,
                GridColor = EltaTor.Templates.CategoryList.CategoryColor.Blue,
                HeaderText = "Message Templates",
                GridImage = "/Content/_images/log_header.png",
                GridImageMargin = "-5px 10px 0px 0px",
                RefreshInterval = 100000,
                ShowRowNumbers = true
            };
        }

        protected override GridPageModelData CreatePageModel(string gridId)
        {
            return new GridPageModelData();
        }

        protected override List<IGridControlItem> OnUpdateItems(string gridId, MessageTemplateGridFilterProperties gridProperties, out int rowCount)
        {
            // Paging is left to the service, and rowCount comes from its RowCount rather than from
            // counting the items on this page.
            var messageTemplates = this.templateService.GetMessageTemplates(gridProperties.PageIndex, gridProperties.ItemsPerPage);
            var items = new List<IGridControlItem>();
            rowCount = messageTemplates.RowCount;
            foreach (var template in messageTemplates.Items)
            {
                MessageTemplateGridDisplayItem gridItem = new MessageTemplateGridDisplayItem(template);
                items.Add(gridItem);
            }
            return items;
        }

        protected override void OnDeleteItems(MessageTemplateGridFilterProperties gridProperties, string[] ids, bool removeRules)
        {
        }

        protected override IEnumerable<IGridColumnDefinition> CreateColumnDefinitions()
        {
            List<IGridColumnDefinition> columns = new List<IGridColumnDefinition>();
            // The second argument names the MessageTemplateGridDisplayItem property shown in this
            // column.
            columns.Add(new TextGridColumn("Template name", "Name") { Width = 350 });
            columns.Add(new TextGridColumn("Template description", "Description"));
            columns.Add(new TextGridColumn("Edit", "Edit") { Width = 100 });
            return columns;
        }

        protected override GridControl CreateControlModel(MessageTemplateGridFilterProperties filters, string controlID = null)
        {
            GridControl control = base.CreateControlModel(filters, controlID);
            // Adds the message template script to the scripts loaded with the grid control.
            control.JavascriptSources.Add("/DllResources/ZenvoNo/GUI/Scripts/messagetemplate.js");
            return control;
        }
    }
}
