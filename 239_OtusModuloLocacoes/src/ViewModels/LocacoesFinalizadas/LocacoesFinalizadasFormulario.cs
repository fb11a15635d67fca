/*
 * Form entity over a sequence of LocacaoDto. It passes the sequence to the base, wraps the
 * resulting Dto together with the navigation callback in a LocacoesFinalizadasViewModel, and
 * registers it as its single tab.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;

namespace Otus.Modulo.Locacoes.ViewModels.LocacoesFinalizadas
{
    public class LocacoesFinalizadasFormulario : FormularioEntity<IEnumerable<LocacaoDto>>
    {
        public LocacoesFinalizadasFormulario(IEnumerable<LocacaoDto> locacoes, Action<string, Action<NavigationResult>, NavigationParameters> navegar)
            : base(locacoes)
        {
            AdicionarProjetarAbas(new LocacoesFinalizadasAbaViewModel(new LocacoesFinalizadasViewModel(Dto, navegar)));
        }
    }
}
