using System.Collections.Generic;
using System.ServiceModel;
using VeltaBex.Config.HTTP;
using VeltaBex.GUI.Abstract;
using VeltaBex.GartaTor;

namespace VeltaBex
{
    /// <summary>
    /// HTTP API service provides an interface to the client to create an HTTP API service with possible Access Rights
    /// for the different commands. Commands are representing a Method in this interface. 
    /// Each of the method should have a CommandName (Command) and a Keyword for matching with the HTTP API requests.
    /// </summary>
    [ServiceContract]
    public interface IHttpGUIService : IGUIService<HttpSettings>
    {
        /// <summary>
        /// To return all the available commands which are described in the interface.
        /// </summary>
        /// <returns>Description of all the methods which are described in the interface as commands.</returns>
        [OperationContract]
        List<CommandInfo> GetCommandInfos();

        /// <summary>
        /// Returns desired method description
        /// </summary>
        /// <param name="name">Name of the command.</param>
        /// <param name="category">Category of the command.</param>
        /// <returns>Desired method description</returns>
        [OperationContract]
        CommandInfo GetCommandInfo(string name, CommandCategory category);

        /// <summary>
        /// Returns list of notification descriptions.
        /// </summary>
        /// <returns>List of notification descriptions</returns>
        [OperationContract]
        List<NotificationInfo> GetNotificationInfos();

        /// <summary>
        /// Returns a desired notification info.
        /// </summary>
        /// <param name="name">Name of the notification.</param>
        /// <param name="category">Category of the notification.</param>
        /// <returns>Requested notification description.</returns>
        [OperationContract]
        NotificationInfo GetNotificationInfo(string name, CommandCategory category);

        /// <summary>
        /// To return all the available http api extensions.
        /// </summary>
        /// <returns>Http api extensions.</returns>
        [OperationContract]
        List<string> GetApiExtensions();

        /// <summary>
        /// Returns http api base address.
        /// </summary>
        /// <returns>Http api base address.</returns>
        [OperationContract]
        string GetApiAddress();

        /// <summary>
        /// Send a test http api request.
        /// </summary>
        /// <param name="query">Query string.</param>
        /// <param name="xmlResponse">Should be the response in xml form?</param>
        /// <param name="user">Username.</param>
        /// <returns>Http api response which belongs to the request.</returns>
        [OperationContract]
        string SendTestRequest(string query, string xmlResponse, string user);

        /// <summary>
        /// Returns a record file for the given call id.
        /// </summary>
        /// <param name="id">Unique call id.</param>
        /// <returns>Record file path.</returns>
        [OperationContract]
        string GetRecordFilePath(string id);
    }
}
