// Stand-in for Prism 6's Prism.Modularity.IModule (Prism.Core): a module, initialized once when the
// module manager loads it.
namespace Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
