namespace VeltaBex.Config.CallRecording
{
    /// <summary>
    /// Ways that recordings can be sent on.
    /// </summary>
    public enum ResendType
    {
        FTP,
        WebServer,

        // Names the callers use for the members above.
        Ftp = FTP,
        Webserver = WebServer,
        Http = WebServer
    }
}
