/*
 * Builds the quick-change form around an AlteracaoRapidaDto, giving it one tab whose view model
 * gets the form's Dto and the navigation action used to open other views.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels
{
    public sealed class AlteracaoRapidaFormulario : FormularioEntity<AlteracaoRapidaDto>
    {
        public AlteracaoRapidaFormulario(
            AlteracaoRapidaDto dto, 
            Action<string, Action<NavigationResult>, NavigationParameters> navegarAction
        ) : base(dto)
        {
            var abas = new IAbaViewModelBase[]
            {
                new AlteracaoRapidaAbaViewModel(new AlteracaoRapidaViewModel(Dto, navegarAction))
            };

            AdicionarProjetarAbas(abas);
        }
    }
}
