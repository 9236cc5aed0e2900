/*
 * Generic sender-plus-arguments delegate with no constraint on the argument type.
 */
namespace ElriRio.Util
{
    public delegate void EventHandler<TEventArgs>(object sender, TEventArgs e);
}
