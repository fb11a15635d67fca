/*
 * Builds the form that holds the entries-and-exits chart tab. The constructor wraps a new
 * GraficoEntradasSaidasViewModel in its tab view model and registers the tab through
 * AdicionarProjetarAbas. The caller's callback is passed to the inner view model unchanged.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes
{
    public class GraficoEntradasSaidasFormulario : Formulario
    {
        #region Constructors

        public GraficoEntradasSaidasFormulario(Action<Action<IEnumerable<MovimentacaoGraficoDto>>> atualizarGraficosAction)
        {
            AdicionarProjetarAbas(new GraficoEntradasSaidasAbaViewModel(new GraficoEntradasSaidasViewModel(atualizarGraficosAction)));
        }

        #endregion
    }
}
