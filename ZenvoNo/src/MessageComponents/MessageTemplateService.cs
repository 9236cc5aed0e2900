/*
 * Stores and fills message templates behind a MEF-exported service, passing reads, saves and
 * restores to a data-access object the service creates itself. Every public method runs its work
 * inside Try, which catches any exception, logs the method name and message, and returns the
 * type's default instead of rethrowing, so callers see null or nothing on failure.
 * GetMessageContent chains through GetMessageTemplate and then GetDefaultMessageTemplate, each
 * with its own Try, before replacing placeholders.
 */
using log4net;
using VeltaBex;
using VeltaBex.Message.MessageTemplate;
using GarmeNia.WCF;
using System;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace ZenvoNo.MessageComponents
{
    [Export(typeof(IMessageTemplateService))]
    [WCFService(typeof(MessageTemplateService), typeof(IMessageTemplateService))]
    class MessageTemplateService : IMessageTemplateService
    {
        private MessageTemplateDao templateDao;
        private ILog logger;

        public MessageTemplateService()
        {
            templateDao = new MessageTemplateDao();
            logger = LogManager.GetLogger("MessageTemplateService");
        }

        public PageResult<MessageTemplate> GetMessageTemplates(int pageNumber, int rowsPerPage)
        {
            return Try("GetMessageTemplates", () =>
            {
                return templateDao.GetMessageTemplates(pageNumber, rowsPerPage);
            });
        }

        public MessageTemplate GetMessageContent(MessageTemplate template, string extensionId, string templateId)
        {
            return Try("GetMessageContent", () =>
            {
                //First try to get a configured template, otherwise get the default one
                MessageTemplate setTemplate = GetMessageTemplate(extensionId, templateId) ??
                    GetDefaultMessageTemplate(templateId);

                // If both lookups returned null, this line throws, and the outer Try logs it and
                // makes the method return null.
                string content = setTemplate.TemplateContent;
                string subject = setTemplate.TemplateSubject;

                // Only the parameters of the passed template are used; its own content and subject
                // are ignored in favour of the stored template.
                foreach (TemplateParameter parameter in template.Parameters)
                {
                    // Parameters with a null key are skipped, and a null value replaces its
                    // placeholder with an empty string.
                    if (parameter.Key != null)
                    {
                        // In a regex replacement string "$" starts a substitution, so it is
                        // doubled to stay literal: a value of "$5" becomes "$$5" and inserts "$5".
                        string replaceValue = (parameter.Value == null) ? string.Empty : parameter.Value.Replace("$", "$$");
                        // Matches "$" plus the key, ignoring case, up to a word boundary: key
                        // "name" replaces "$Name" but leaves "$names" unchanged.
                        content = Regex.Replace(content, @"\$(" + parameter.Key + @")\b",
                                                replaceValue, RegexOptions.IgnoreCase);
                        subject = Regex.Replace(subject, @"\$(" + parameter.Key + @")\b",
                                                replaceValue, RegexOptions.IgnoreCase);
                    }
                }

                return new MessageTemplate(extensionId, templateId, content, subject);
            });
        }

        public MessageTemplate GetMessageTemplate(string extensionId, string templateId)
        {
            return Try("GetMessageTemplate", () =>
            {
                return templateDao.GetMessageTemplate(extensionId, templateId);
            });
        }

        public MessageTemplate GetDefaultMessageTemplate(string templateId)
        {
            return Try("GetDefaultMessageTemplate", () =>
            {
                return templateDao.GetDefaultMessageTemplate(templateId);
            });
        }

        public void SetMessageTemplate(MessageTemplate template)
        {
            Try("SetMessageTemplate", () =>
                {
                    templateDao.SetMessageTemplate(template);
                }
            );
        }

        public void RestoreMessageTemplate(string extensionId, string templateId)
        {
            Try("RestoreMessageTemplate", () =>
            {
                templateDao.RestoreMessageTemplate(extensionId, templateId);
            }
            );
        }

        /// <summary>
        /// On failure, returns default(T), which is null for the template and page results used
        /// here.
        /// </summary>
        private T Try<T>(string method, Func<T> action)
        {
            try
            {
                return action.Invoke();
            }
            catch (Exception e)
            {
                ErrorOccured(method, e.Message);
            }
            return default(T);
        }

        /// <summary>
        /// Failures are only logged, so callers of SetMessageTemplate and RestoreMessageTemplate
        /// get no signal that the call failed.
        /// </summary>
        private void Try(string method, Action action)
        {
            try
            {
                action.Invoke();
            }
            catch (Exception e)
            {
                ErrorOccured(method, e.Message);
            }
        }

        private void ErrorOccured(string method, string message)
        {
            logger.ErrorFormat("Error occured while executing method {0}: {1}", method, message);
        }
    }
}
