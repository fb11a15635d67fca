// Stand-in for Topshelf's HostSettings (the Topshelf package is served by no registry): the names
// the host runs the service under, handed to the service factory.
namespace Topshelf.Runtime
{
    public class HostSettings
    {
        public HostSettings(string serviceName, string displayName, string description)
        {
            ServiceName = serviceName;
            DisplayName = displayName;
            Description = description;
        }

        public string ServiceName { get; }
        public string DisplayName { get; }
        public string Description { get; }
    }
}
