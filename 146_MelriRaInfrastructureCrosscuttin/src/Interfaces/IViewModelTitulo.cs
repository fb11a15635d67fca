/*
 * Single-method contract that returns a view model's list title through ToTituloLista.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IViewModelTitulo
    {
        string ToTituloLista();
    }
}
