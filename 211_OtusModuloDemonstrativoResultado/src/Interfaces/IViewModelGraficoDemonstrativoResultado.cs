/*
 * Extends IViewModelBase with a get-only Formulario, without the CriarFormulario method of
 * IViewModelDemonstrativoResultado.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.Interfaces
{
    public interface IViewModelGraficoDemonstrativoResultado : IViewModelBase
    {
        Formulario Formulario { get; }
    }
}
