namespace VeltaBex.GartaTor
{
    /// <summary>
    /// Codes are grouped by hundreds: 200 OK, 3xx request and auth errors, 4xx API extension and
    /// call connect, 5xx messaging, 6xx call state, 7xx configuration.
    /// </summary>
    public enum ResponseCodes
    {
        // Request to PBX
        Ok = 200, //OK, --received, will execute

        // Error codes 3XX
        ParseError = 300, //incorrect xml message
        /// <summary>
        /// Returned when no factory matches the element name.
        /// </summary>
        NotImplementedCommand = 301, //No such XML request defined in the GartaTor protocol
        InvalidParameter = 302, //some of the request attributes,  or values assigned are not understood by the PBX
        InappropriateCommand = 303, //for example trying to end a call when there is no call at all,  or PBX not in correct state
        AuthRequired = 304, // command not allowed until user authenticates
        AuthFailed = 305, // giving invalid username/password
        ForbiddenUser = 306, // Authenticated user is not allowed to use this command
        ForbiddenAddress = 307, // Not authenticated user are not allowed to use this command from this address

        //API Extension error codes
        ApiExtensionUnavailable = 401, // Start message needed to use commands

        //Call related errors
        CallConnectFailed = 402, // Call could nto be routed, routing rules or ErrorMap dialplan returned with a failure/reject code

        //Messaging Error Codes
        SmsDestinationNotFound = 501, //LoopID not understood by PBX
        EmailDestinationNotFound = 502, // email destination not found
        /// <summary>
        /// Equivalent to ResultStatus.MessageQueueFull on the queue side.
        /// </summary>
        MessageQueueFull = 503, // Messaging queue is overflown, request can not be executed
        /// <summary>
        /// Equivalent to ResultStatus.Throttled.
        /// </summary>
        MessageThrottled = 504, // Message send request refused due to too fast sending
        MessageQueueError = 505, // Error processing message upon adding to the queue

        // Call related error codes
        CallNotFound = 601,
        InvalidCallState = 602, // Call is not in correct state for the action required

        //Configuration
        ConfigNotFound = 701, //non existing configuration readed
        InvalidConfig = 702, // Configuration being set is invalid
        ConfigAlreadyExists = 703, // Config with the given key already exists

        /// <summary>
        /// Call setup failure is kept apart from CallConnectFailed (402).
        /// </summary>
        CallSetupFailed = 801
    }
}
