/*
 * Main view model that combines list title and DTO support, creates an IFormulario and supplies
 * ToTituloFicha text.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IViewModelPrincipal : IViewModelTitulo, IViewModelDtoBase
    {
        IFormulario CriarFormulario();
        string ToTituloFicha();
    }
}
