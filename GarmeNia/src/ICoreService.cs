/*
 * Declares a service that can be started and stopped.
 */
namespace GarmeNia
{
    public interface ICoreService
    {
        void Start();
        void Stop();
    }
}
