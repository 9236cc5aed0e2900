/*
 * WCF contract for the message history GUI: paged search of stored messages, per-source counters,
 * state changes, deletion, enqueuing new messages and per-handler speed limits.
 */
using System.ServiceModel;
using VeltaBex.Message;

namespace VeltaBex.GUI.MessageQueue
{
	[ServiceContract]
	public interface IMessageManagerGUIService
	{
		/// <summary>
		/// folder defaults to null, leaving the folder unset for the query. orderBy and direction
		/// are passed as plain strings.
		/// </summary>
		[OperationContract]
		PageResult<MongoDBMessage> GetMessageHistoryInfos(int pageNum, int rowPerPage, string orderBy, string direction, SearchCriteria<MongoDBMessage> searchCriteria, MessageFolder? folder = null);

		[OperationContract]
		MongoDBMessage GetMessageFromMessageID(string messageID);

		[OperationContract]
		int GetMessagesPerMinuteOfLicense();

		[OperationContract]
		void SetMessagesPerMinuteOfHandler(string handler, int mpm);

		[OperationContract]
		int GetMessageCount(string source);

		[OperationContract]
		int GetIncomingMessageCount(string source);

		[OperationContract]
		int GetOutgoingMessageCount(string source);

		[OperationContract]
		int GetNotSentMessageCount(string source);

		[OperationContract]
		int GetSentMessageCount(string source);

		[OperationContract]
		void DeleteMessages(string[] ids);

		[OperationContract]
		void SetMessageStates(string[] ids, DeliveryStatus status);

		/// <summary>
		/// Only messageType, from, to and content are required. Subject, destination and source
		/// default to null.
		/// </summary>
		[OperationContract]
		EnqueueResult EnqueueMessage(string messageType, string from, string to, string content, string subject = null, string destination = null, string source = null);

		[OperationContract]
		void DeleteFolder(MessageFolder folder, string source);
	}
}
