/*
 * Titled view model with a settable Selecionado flag and a Selecionar action.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IViewModelSelecao : IViewModelTitulo
    {
        bool Selecionado { get; set; }
        void Selecionar();
    }
}
