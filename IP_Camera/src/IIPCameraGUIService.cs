/*
 * WCF service contract that adds camera control operations to the generic extension GUI service
 * for IPCameraConfig. Each operation names the target extension and the call whose handler should
 * act.
 */
using System.ServiceModel;
using VeltaBex.GUI.Abstract;
using GarmeNia.ServiceLocator;
using Ozeki.Media.IPCamera.PTZ;

namespace IP_Camera
{
    [ServiceContract]
    internal interface IIPCameraGUIService : IExtensionGUIService<IPCameraConfig>
    {
        [OperationContract]
        void MoveCamera(string extensionId, string callId, MoveDirection direction);

        [OperationContract]
        CameraAttributes GetCameraAttributes(string extensionId, string callId);

        [OperationContract]
        void SetHomePosition(string extensionId, string callId);

        [OperationContract]
        void GoToHomePosition(string extensionId, string callId);
    }
}
