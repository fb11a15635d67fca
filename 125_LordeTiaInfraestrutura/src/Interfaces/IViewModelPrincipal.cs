/*
 * Declares a view model that creates and returns an IFormulario.
 */
namespace LordeTia.Infraestrutura.Interfaces
{
    public interface IViewModelPrincipal
    {
        IFormulario CriarFormulario();
    }
}
