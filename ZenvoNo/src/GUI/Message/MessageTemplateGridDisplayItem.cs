/*
 * Builds one read-only message template grid row. The Edit cell is an HTML anchor whose onclick
 * passes the template id to TemplateHelper.getTemplateDetails.
 */
using EltaTor.Templates.Grid;
using VeltaBex.Message.MessageTemplate;

namespace ZenvoNo.GUI.Message
{
    class MessageTemplateGridDisplayItem : IGridControlItem
    {
        public string ID
        {
            get;
            private set;
        }

        public string Name
        {
            get;
            private set;
        }

        public string Description
        {
            get;
            private set;
        }
        public string Edit
        {
            get;
            private set;
        }

        public MessageTemplateGridDisplayItem(MessageTemplate template)
        {
            this.ID = template.TemplateId;
            this.Name = template.TemplateName;
            this.Description = template.TemplateDescription;
            this.Edit = string.Format("<a onclick=\"javascript:TemplateHelper.getTemplateDetails('{0}');\">Edit</a>", template.TemplateId);
        }
    }
}
