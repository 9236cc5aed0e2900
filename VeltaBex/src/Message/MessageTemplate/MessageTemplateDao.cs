using System.Linq;
using GarmeNia.DAO;

namespace VeltaBex.Message.MessageTemplate
{
    /// <summary>
    /// Stored message templates. A template without an extension ID is the default one for its
    /// template ID; one with an extension ID overrides it for that extension.
    /// </summary>
    public class MessageTemplateDao : Dao<MessageTemplateDao.StoredTemplate>
    {
        /// <summary>
        /// The default templates the program ships with (call recording and voicemail e-mails),
        /// stored on first use so that they can be edited.
        /// </summary>
        private static readonly MessageTemplate[] ShippedTemplates =
        {
            new MessageTemplate(null, "C25D8F3A-0B06-4B7C-8B8D-6BB099AE3969",
                "Call recorded by profile $profilename.\r\nDate: $date\r\nDuration: $duration\r\nFrom: $source, caller ID $callerid\r\n" +
                "To: $destination, dialed $dialednumber\r\nState: $callstate\r\nFile: $filename ($fileformat)\r\nPBX: $pbxip",
                "Call recording: $source -> $destination") { TemplateName = "Call recording e-mail" },
            new MessageTemplate(null, "FBF10B38-F022-454A-B1BE-15836318E8CA",
                "You have a new voice message from $from.\r\nFile: $filename ($fileformat)",
                "Voice message from $from") { TemplateName = "Voicemail e-mail" }
        };

        public MessageTemplateDao()
        {
            foreach (var template in ShippedTemplates)
                if (Repository != null && Find(null, template.TemplateId) == null)
                    SetMessageTemplate(template);
        }

        public class StoredTemplate : MongoDBEntity
        {
            public string ExtensionId { get; set; }
            public string TemplateId { get; set; }
            public MessageTemplate Template { get; set; }
        }

        public PageResult<MessageTemplate> GetMessageTemplates(int pageNumber, int rowsPerPage)
        {
            var all = GetAll().ToList();
            return new PageResult<MessageTemplate>(all.Count,
                all.Skip(pageNumber * rowsPerPage).Take(rowsPerPage).Select(t => t.Template).ToList());
        }

        public MessageTemplate GetMessageTemplate(string extensionId, string templateId)
        {
            var stored = Find(extensionId, templateId);
            return stored == null ? null : stored.Template;
        }

        public MessageTemplate GetDefaultMessageTemplate(string templateId)
        {
            return GetMessageTemplate(null, templateId);
        }

        public void SetMessageTemplate(MessageTemplate template)
        {
            var stored = Find(template.ExtensionId, template.TemplateId)
                         ?? new StoredTemplate { ExtensionId = template.ExtensionId, TemplateId = template.TemplateId };
            stored.Template = template;
            Save(stored);
        }

        /// <summary>
        /// Drops the extension's own template, so the default one applies again.
        /// </summary>
        public void RestoreMessageTemplate(string extensionId, string templateId)
        {
            var stored = Find(extensionId, templateId);
            if (stored != null && extensionId != null)
                Delete(stored);
        }

        private StoredTemplate Find(string extensionId, string templateId)
        {
            return GetAll().ToList().FirstOrDefault(t => t.ExtensionId == extensionId && t.TemplateId == templateId);
        }
    }
}
