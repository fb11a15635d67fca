/*
 * Contract for a view model whose Formulario is created on demand by CriarFormulario.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GestaoEmpresarial.Interfaces
{
    public interface IViewModelGestaoEmpresarial
    {
        Formulario Formulario { get; }
        void CriarFormulario();
    }
}
