/*
 * Maps XML command elements to command objects through a fixed list of per-command factories, and
 * describes each registered command for documentation. CreateCommand matches the element's local
 * name against each factory's Name without regard to case, in list order. It skips factories that
 * need a call when none is present. The container factories receive this instance so they can
 * parse nested children through the same registry. GetCommandInfos reflects over each command
 * type's HttpParam properties and pairs them with the factory's declared responses, sorted by
 * code.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Linq;
using VeltaBex.GartaTor.Commands;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.GartaTor.Commands.Common;
using VeltaBex.GartaTor.Commands.Config;
using VeltaBex.GartaTor.Commands.Files;
using VeltaBex.GartaTor.Commands.Security;
using VeltaBex.GartaTor.Commands.Session;
using VeltaBex.GartaTor.Commands.ThirdParty;
using VeltaBex.GartaTor.Responses;

namespace VeltaBex.GartaTor.Factories
{
    public class CommandFactory
    {
        /// <summary>
        /// Order matters: CreateCommand uses the first factory whose name matches and whose call
        /// requirement is met.
        /// </summary>
        private List<IGenericCommandFactory> _factories;

        public CommandFactory()
        {
            _factories = new List<IGenericCommandFactory>();

            _factories.Add(new GenericCommandFactory<SendSmsCommand>());
            // Call, UserInput and Foreach factories get this instance for parsing their nested
            // commands recursively.
            _factories.Add(new CallCommandFactory(this));
            _factories.Add(new GenericCommandFactory<SendEmailCommand>());
            _factories.Add(new UserInputCommandFactory(this));
            _factories.Add(new GenericCommandFactory<SpeakCommand>());
            _factories.Add(new GenericCommandFactory<ApiExtensionPlayCommand>());
            _factories.Add(new GenericCommandFactory<HangupCommand>());
            _factories.Add(new GenericCommandFactory<DelayCommand>());
            _factories.Add(new GenericCommandFactory<RejectCommand>());
            _factories.Add(new GenericCommandFactory<BlindTransferCommand>());
            _factories.Add(new GenericCommandFactory<RecordCommand>());
            _factories.Add(new GenericCommandFactory<GoToCommand>());
            _factories.Add(new GenericCommandFactory<RouteCommand>());
            _factories.Add(new GenericCommandFactory<CallSetupCommand>());
            _factories.Add(new GenericCommandFactory<GenerateSecurityTokenCommand>());
            _factories.Add(new GenericCommandFactory<SessionSendDtmfCommand>());
            _factories.Add(new GenericCommandFactory<SessionForwardCall>());
            _factories.Add(new GenericCommandFactory<SessionPlayCommand>());
            _factories.Add(new GenericCommandFactory<SessionAttendedTransferCommand>());
            _factories.Add(new GenericCommandFactory<SessionBlindTransferCommand>());
            _factories.Add(new GenericCommandFactory<SessionHangupCommand>());
            _factories.Add(new GenericCommandFactory<SessionHoldCommand>());
            _factories.Add(new GenericCommandFactory<SessionUnholdCommand>());
            _factories.Add(new GenericCommandFactory<SessionListActiveCalls>());
            _factories.Add(new GenericCommandFactory<SessionSpeakCommand>());
            _factories.Add(new GenericCommandFactory<SessionRecordCommand>());
            _factories.Add(new GenericCommandFactory<ExitCommand>());
            _factories.Add(new GenericCommandFactory<BeepCommand>());
            _factories.Add(new GenericCommandFactory<DeleteFileCommand>());
            _factories.Add(new GenericCommandFactory<MoveFileCommand>());
            _factories.Add(new GenericCommandFactory<GetConfigCommand>());
            _factories.Add(new GenericCommandFactory<AddConfigCommand>());
            _factories.Add(new GenericCommandFactory<ModifyConfigCommand>());
            _factories.Add(new GenericCommandFactory<ListExtensionTypesCommand>());
            _factories.Add(new GenericCommandFactory<ListExtensionsCommand>());
            _factories.Add(new GenericCommandFactory<RemoveConfigCommand>());
            _factories.Add(new GenericCommandFactory<GetCallHistoryCommand>());
            _factories.Add(new GenericCommandFactory<GetAddressbookEntriesCommand>());
            _factories.Add(new GenericCommandFactory<GetAddressbookProvidersCommand>());
            _factories.Add(new GenericCommandFactory<SendAlarmNotificationCommand>());
            _factories.Add(new ReceivedAlarmNotificationFactory());
            _factories.Add(new GenericCommandFactory<VarCommand>());
            _factories.Add(new ArrayCommandFactory());
            _factories.Add(new ForeachCommandFactory(this));

        }

        public List<CommandInfo> GetCommandInfos()
        {
            List<CommandInfo> commandInfos = new List<CommandInfo>();
            foreach (var commandFactory in _factories)
            {
                var descriptions = GetParamDescription(commandFactory);
                var responses = ResponseManager.GetInstance().GetResponses(commandFactory.Responses);
                // Sorts responses in ascending code order, for example 200 before 404.
                responses.Sort(CompareResponseByCode);
                commandInfos.Add(new CommandInfo(commandFactory, descriptions, responses));
            }
            return commandInfos;
        }

        private static int CompareResponseByCode(ResponseInfo x, ResponseInfo y)
        {
            // Returns 0 for equal codes, -1 when x is lower and 1 otherwise: codes 404 and 200
            // give 1.
            if (x.Code == y.Code)
            {
                return 0;
            }

            if (x.Code <= y.Code)
            {
                return -1;
            }
            return 1;
        }

        private List<HttpParamDescription> GetParamDescription(IGenericCommandFactory factory)
        {
            var paramDescriptions = new List<HttpParamDescription>();
            foreach (var propertyInfo in factory.GetCommandType().GetProperties())
            {
                // Each HttpParam attribute on a property adds one description; properties without
                // one are not documented.
                var attrs = propertyInfo.GetCustomAttributes(true);
                foreach (var attr in attrs)
                {
                    var param = attr as HttpParam;
                    if (param != null)
                    {
                        var paramDesc = new HttpParamDescription()
                            {
                                Name = propertyInfo.Name,
                                Mandatory = param.Mandatory,
                                Description = param.Description,
                                ExampleValue = param.ExampleValue,
                                XmlValueParam = param.XmlValueParam
                            };
                        paramDescriptions.Add(paramDesc);
                    }
                }
            }
            return paramDescriptions;
        }

        public ICommand CreateCommand(XElement xElement, bool hasCall, out CommandResult result)
        {
            result = null;
            foreach (var commandFactory in _factories)
            {
                try
                {
                    // Element names that differ only in case select the same factory.
                    if (xElement.Name.LocalName.ToLowerInvariant() == commandFactory.Name.ToLowerInvariant())
                    {
                        // A call-only command outside a call keeps the search going; if nothing
                        // else matches, the result is NotImplementedCommand, not a call-specific
                        // error.
                        if (commandFactory.NeedCall && !hasCall)
                        {
                            continue;
                        }
                        return commandFactory.CreateCommand(xElement, out result);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from a factory becomes a ParseError carrying its message and
                    // ends the search.
                    result = new CommandResult(ResponseCodes.ParseError, ex.Message);
                    return null;
                }
            }
            // No factory matched, so the element's name is reported as not implemented.
            result = new CommandResult(ResponseCodes.NotImplementedCommand, xElement.Name.LocalName);
            return null;
        }
    }
}
