/*
 * Exposes one read-only Valido flag; IViewModelPrincipal.CriarFormulario returns this type.
 */
namespace LordeTia.Infraestrutura.Interfaces
{
    public interface IFormulario
    {
        bool Valido { get; }
    }
}
