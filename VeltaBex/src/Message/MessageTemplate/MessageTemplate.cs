using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace VeltaBex.Message.MessageTemplate
{
    /// <summary>
    /// A message text (content and subject) with $key placeholders, and the values to put in them.
    /// A template is identified by its ID, and an extension may have its own copy of it.
    /// </summary>
    [DataContract]
    public class MessageTemplate
    {
        public MessageTemplate(string templateId)
        {
            TemplateId = templateId;
            Parameters = new List<TemplateParameter>();
        }

        public MessageTemplate(string extensionId, string templateId, string content, string subject)
            : this(templateId)
        {
            ExtensionId = extensionId;
            TemplateContent = content;
            TemplateSubject = subject;
        }

        [DataMember]
        public string TemplateId { get; private set; }

        [DataMember]
        public string ExtensionId { get; private set; }

        [DataMember]
        public string TemplateName { get; set; }

        [DataMember]
        public string TemplateDescription { get; set; }

        [DataMember]
        public string TemplateContent { get; private set; }

        [DataMember]
        public string TemplateSubject { get; private set; }

        [DataMember]
        public List<TemplateParameter> Parameters { get; private set; }

        public void SetExtensionId(string extensionId)
        {
            ExtensionId = extensionId;
        }

        public void SetTemplateContent(string content)
        {
            TemplateContent = content;
        }

        public void SetTemplateSubject(string subject)
        {
            TemplateSubject = subject;
        }

        /// <summary>
        /// Sets the value of $key, replacing an earlier value of the same key.
        /// </summary>
        public void SetParameterValue(string key, string value, string description = null)
        {
            var parameter = Parameters.FirstOrDefault(p => p.Key == key);
            if (parameter == null)
                Parameters.Add(new TemplateParameter { Key = key, Value = value, Description = description });
            else
            {
                parameter.Value = value;
                if (description != null)
                    parameter.Description = description;
            }
        }

        /// <summary>
        /// Sets the parameters that come from the message itself: $sender and $recipient.
        /// </summary>
        public void SetMessageParameterValues(Ozeki.VoIP.Message message)
        {
            SetParameterValue("sender", message.Sender);
            SetParameterValue("recipient", message.Recipient);
        }
    }

    [DataContract]
    public class TemplateParameter
    {
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Description { get; set; }
    }

    /// <summary>
    /// A message whose content is made from a template for each destination when it is routed.
    /// </summary>
    public class SystemMessage : Ozeki.VoIP.Message
    {
        public SystemMessage(Ozeki.VoIP.Message message, MessageTemplate template)
            : base(message.ID, message.Source, message.Sender, message.Recipient, message.Content, message.ContentType, message.HopCount)
        {
            Message = message;
            Template = template;
            MessageType = message.MessageType;
        }

        public Ozeki.VoIP.Message Message { get; private set; }

        public MessageTemplate Template { get; private set; }
    }
}
