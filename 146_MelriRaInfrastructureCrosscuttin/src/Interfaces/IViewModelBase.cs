/*
 * Base view model contract with validity, two projection operations and its own Dispose method.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IViewModelBase
    {
        bool Valido { get; }
        void ProjectedAsViewModel();
        void ProjectedAsListaViewModel();
        void Dispose();
    }
}
