/*
 * Extends IViewModelBase with a read-only Formulario, without the CriarFormulario member of
 * IViewModelGestaoEmpresarial.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoEmpresarial.Interfaces
{
    public interface IViewModelGraficoGestaoEmpresarial : IViewModelBase
    {
        Formulario Formulario { get; }
    }
}
