/*
 * WCF contract for listing message templates page by page, and for reading, setting and restoring
 * them by an extension id plus a template id.
 */
using System.ServiceModel;

namespace VeltaBex.Message.MessageTemplate 
{
    [ServiceContract]
    public interface IMessageTemplateService
    { 
        [OperationContract]
        PageResult<MessageTemplate> GetMessageTemplates(int pageNumber, int rowsPerPage);

        /// <summary>
        /// Takes a template object together with the id pair; every operation needs its own name
        /// because WCF does not allow overloaded operations.
        /// </summary>
        [OperationContract]
        MessageTemplate GetMessageContent(MessageTemplate template, string extensionId, string templateId);

        [OperationContract]
        MessageTemplate GetMessageTemplate(string extensionId, string templateId);

        [OperationContract]
        MessageTemplate GetDefaultMessageTemplate(string templateId);

        [OperationContract]
        void SetMessageTemplate(MessageTemplate template);

        [OperationContract]
        void RestoreMessageTemplate(string extensionId, string templateId);
    } 
}
