/*
 * Contract for an auxiliary tab view model that can be activated and deactivated.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public interface IAbaAuxiliarViewModelBase
    {
        void Desativar();
        void Ativar();
    }
}
