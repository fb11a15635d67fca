/*
 * Contract for view models that receive an integer index through SetarIndice.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IViewModelIndice
    {
        void SetarIndice(int indice);
    }
}
