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
