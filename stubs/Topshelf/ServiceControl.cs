// Stand-in for Topshelf's ServiceControl and HostControl (the Topshelf package is served by no
// registry): a service that the host starts and stops, and the host handed to it.
namespace Topshelf
{
    public interface HostControl
    {
    }

    public interface ServiceControl
    {
        bool Start(HostControl hostControl);
        bool Stop(HostControl hostControl);
    }
}
