/*
 * View-model contract pairing a get-only Formulario property with a parameterless CriarFormulario
 * method.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.DemonstrativoResultado.Interfaces
{
    public interface IViewModelDemonstrativoResultado
    {
        Formulario Formulario { get; }

        void CriarFormulario();
    }
}
