/*
 * Wraps an inner IStreamService set by SetStreamService, is exported through MEF as both
 * IStreamService and StreamService, and forwards stream creation and removal to it.
 */
using System.ComponentModel.Composition;
using Ozeki.MediaGateway;
using Ozeki.MediaGateway.Service;

namespace VelneZa.Managers
{
    [Export(typeof(IStreamService))]
    [Export(typeof(StreamService))]
    class StreamService : IStreamService
    {
        /// <summary>
        /// Stays null until SetStreamService runs, so CreateStream and RemoveStream need that call
        /// first.
        /// </summary>
        private IStreamService streamService = null;
        public void SetStreamService(IStreamService streamService)
        {
            this.streamService = streamService;
        }

        public IMediaStream CreateStream(string name)
        {
            return streamService.CreateStream(name);
        }

        public void RemoveStream(IMediaStream stream)
        {
            streamService.RemoveStream(stream);
        }
    }
}
