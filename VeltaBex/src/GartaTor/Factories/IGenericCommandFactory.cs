using System.Collections.Generic;
using System.Xml.Linq;
using System;

namespace VeltaBex.GartaTor.Factories
{
    /// <summary>
    /// This interface holds information for creating an instances of a command class.
    /// </summary>
    public interface IGenericCommandFactory
    {
        /// <summary>
        /// On failure, error carries the response to send back. Check it when the returned command
        /// is not usable.
        /// </summary>
        ICommand CreateCommand(XElement xElement, out CommandResult error);

        /// <summary>
        /// Name of the command implemented.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Brief description of what the command do and the way its parameter are used.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Whether this command can be sent by the XML client to the server.
        /// </summary>
        bool RequestSupported { get; }

        /// <summary>
        /// Whether this command can be sent in a response from the server to the client.
        /// </summary>
        bool ResponseSupported { get; }

        /// <summary>
        /// The command's category. This should describe what the command relates to.
        /// </summary>
        CommandCategory Category { get; }

        /// <summary>
        /// Response codes the created command can return, copied into ICommand.Responses.
        /// </summary>
        List<ResponseCodes> Responses { get; }

        /// <summary>
        /// The concrete ICommand class this factory builds.
        /// </summary>
        Type GetCommandType();

        bool NeedCall { get; }
    }
}
