/*
 * Serializable record of a camera's frame width, frame height and PTZ support, returned as JSON by
 * DisplayCameraController.GetCameraAttributes.
 */
using System.Runtime.Serialization;

namespace IP_Camera
{
    [DataContract]
    public class CameraAttributes
    {
        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }

        [DataMember]
        public bool PtzSupported { get; set; }

        public CameraAttributes()
        {

        }

        public CameraAttributes(int width, int height, bool ptz)
        {
            Width = width;
            Height = height;
            PtzSupported = ptz;
        }
    }
}
