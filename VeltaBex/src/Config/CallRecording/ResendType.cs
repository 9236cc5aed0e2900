/*
 * Lists how recordings can be sent on: by FTP or to a web server.
 */
namespace VeltaBex.Config.CallRecording
{
    public enum ResendType
    {
        FTP,
        WebServer
    }
}
