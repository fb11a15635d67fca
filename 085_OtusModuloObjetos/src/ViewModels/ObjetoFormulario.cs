/*
 * Form for an ObjetoDto with two tabs. One is the main-data tab over the DTO; the other is the
 * custom-fields tab over its Personalizado part.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.CamposPersonalizado;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Objetos.ViewModels
{
    public class ObjetoFormulario : FormularioEntity<ObjetoDto>
    {
        #region Construtor

        public ObjetoFormulario(ObjetoDto dto)
            : base(dto)
        {
            // Both tab view models share the form's Dto instance, so the main tab and the
            // custom-fields tab edit the same object.
            AdicionarProjetarAbas(new ObjetoAbaViewModel(new ObjetoViewModel(Dto)),
                                  new PersonalizadoAbaViewModel(new PersonalizadoViewModel(Dto.Personalizado)));
        }

        #endregion Construtor

    }
}
