// Stand-in for Prism 6's Prism.AppModel namespace (Prism.Core): two view models import the
// namespace and call nothing in it, so it holds only this interface, with no members.
namespace Prism.AppModel
{
    public interface IApplicationLifecycleAware
    {
    }
}
