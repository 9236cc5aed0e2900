using System.Linq;
using Ozeki.VoIP;

namespace VeltaBex
{
    /// <summary>
    /// This interface helps to get main call from the current call.
    /// </summary>
    public interface IMainCallGetter
    {
        /// <summary>
        /// Returns main call from the related call group.
        /// </summary>
        /// <param name="call">Call which belongs to a call group.</param>
        /// <returns>Main call object from the call group.</returns>
        ICall GetMainCall(ICall call);
    }
}
