using System;
using System.Collections.Generic;
using System.Xml.Linq;
using VeltaBex.Log;

namespace VeltaBex.GartaTor
{
    /// <summary>
    /// Guideline on how to create an GartaTor command. The XElement class is used to represent an XML request and response message. 
    /// XElement is part of the LINQ technology. It is defined in the System.Xml.Linq namespace.
    /// For more information on LINQ technology visit the following address: http://msdn.microsoft.com/en-us/library/bb308959.aspx
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// Name of the command implemented. It stands for the name of the XML element.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Brief description of what the command do and how are its parameters should be used.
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
        /// The response status codes list that will be send in the response message to the XML client application.
        /// </summary>
        List<ResponseCodes> Responses { get; }

        /// <summary>
        /// The command's category. This should describe what the command relates to.
        /// </summary>
        CommandCategory Category { get; }

        /// <summary>
        /// True when the command can only run within an existing call.
        /// </summary>
        bool NeedCall { get; }

        /// <summary>
        /// Begins execution. Completion or failure is reported later through Completed or
        /// ErrorOccured.
        /// </summary>
        CommandResult Start(CommandContext context);
        event EventHandler<CommandResultEventArgs> Completed;
        event EventHandler<CommandResultEventArgs> ErrorOccured;
        event EventHandler<NotificationEventArgs> NotificationSent;
        /// <summary>
        /// Returns false when the parameter name or value is not accepted.
        /// </summary>
        bool SetParameter(string paramName, string value);
        /// <summary>
        /// Stops a started command.
        /// </summary>
        void Cancel();
    }
}
