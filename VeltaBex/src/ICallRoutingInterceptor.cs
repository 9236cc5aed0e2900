using log4net;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Dialplan;
using System.Linq;

namespace VeltaBex
{
    /// Describes what actions may happen when a call is received by the system before the dialplan routing takes effect. 
    /// If an error occurs or no action is return by an implementation the call is routed according to the dialplan. Implementations will have the option to return an IVR result for example or void the call and route it to another destination.
    /// It is possible to inject additional behaviour to the call manager using this interface, Implementations are loaded into the runtime of the PBX and call routing will always try to intercept new calls. 
    /// The implementation is responsible to change the result of the interceptor to disable the original action of the extension.
    /// Example for this scenario is a Web Services plugin which will listen for service requests and stop IVRs if incoming call refers to one.
    public interface ICallRoutingInterceptor
    {
        /// The name property of the interceptor. Used for displaying debug information in the log.
        string Name { get; }

        /// This method will be invoked each time a dialplan is processed in the PBX.
        /// Use this method to implement custom behaviour when a destination is obtained for the call. 
        /// In the following examples it is demonstrated how an extension can be disabled dynamically when the call is answered by a customized interceptor.

        /// <example>
        /// <code>
        ///public Ozeki.VoIP.PBX.Dialplan.IDialplanResult GetDestination(Ozeki.VoIP.PBX.RouteInfo call)
        ///{
        ///    <span style='color:#000000'>
        ///    <![CDATA[
        ///    try
        ///    {
        ///        if (SomethingSpecialIsRequest(call))
        ///        {
        ///            //use values from the call or in a dialplan file ... to adjust the call actions set tell the pbx what to do with info ...
        ///            //as an exmaple we disable an extension to demonstrate an easy implementation
        ///            ExtensionManager.GetInstance().DisableExtension(call.CallControl.CallerAddress.ToString());
        ///        }
        ///    }
        ///    catch { }
        ///    return null;    //no overrides, return nothing. (if you would like to adjust the result return an object ...)
        ///    ]]>
        ///    </span>
        ///}
        /// </code>
        /// </example>
        /// <param name="routeInfo">ICall object will be provided.</param>
        /// <returns>By returning a null value which means routing will continue as planned for this call.</returns>
        IDialplanResult GetDestination(RouteInfo routeInfo);
    }
}
