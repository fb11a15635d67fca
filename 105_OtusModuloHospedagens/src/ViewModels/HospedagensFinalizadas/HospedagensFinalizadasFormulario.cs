/*
 * Form entity for a collection of finished stays: the base keeps the given collection, and the
 * constructor builds the form's single tab from it.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;

namespace Otus.Modulo.Hospedagens.ViewModels.HospedagensFinalizadas
{
    public class HospedagensFinalizadasFormulario : FormularioEntity<IEnumerable<HospedagemDto>>
    {
        public HospedagensFinalizadasFormulario(IEnumerable<HospedagemDto> contrato, System.Action<string, System.Action<NavigationResult>, NavigationParameters> navegar)
            : base(contrato)
        {
            // Hands the collection, as exposed by Dto, and navegar to the inner list view model,
            // so that view can request navigation with a target, a completion callback and
            // parameters.
            AdicionarProjetarAbas(new HospedagensFinalizadasAbaViewModel(new HospedagensFinalizadasViewModel(Dto, navegar)));
        }
    }
}
