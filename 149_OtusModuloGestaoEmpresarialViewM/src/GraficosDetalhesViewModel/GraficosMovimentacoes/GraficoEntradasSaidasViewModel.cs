/*
 * Hosts the chart-type selector for the entry and exit movement charts and prints whichever chart
 * is selected. The constructor only stores the callback-registering action and wires the print
 * command. ProjectedAsViewModel must run before TipoGrafico exists; it builds the selector and
 * passes the action on, so the selector can register its own refresh method. Dispose releases the
 * selector before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes.TiposGraficosMovimentacoes;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes
{
    public class GraficoEntradasSaidasViewModel : ViewModelValidationBase, IViewModelBase
    {
        /// <summary>
        /// Receives the selector's refresh callback; whoever supplied it decides when to call that
        /// callback with movement data.
        /// </summary>
        private readonly Action<Action<IEnumerable<MovimentacaoGraficoDto>>> _atualizarGraficosAction;

        public GraficoEntradasSaidasViewModel(Action<Action<IEnumerable<MovimentacaoGraficoDto>>> atualizarGraficosAction)
        {
            _atualizarGraficosAction = atualizarGraficosAction;

            ImprimirGraficoCommand = new DelegateCommand<object>(ImprimirGrafico);
        }

        private void ImprimirGrafico(object obj)
        {
            // Before ProjectedAsViewModel runs, or with no selection, the print service receives
            // null for both the tag and the description.
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TipoGrafico?.Selecionado?.Tag, TipoGrafico?.Selecionado?.Descricao);
        }

        public TipoGraficoMovimentacaoComboBox TipoGrafico
        {
            get { return GetProperty(() => TipoGrafico); }
            set { SetProperty(() => TipoGrafico, value); }
        }

        public void ProjectedAsViewModel()
        {
            // Building the selector immediately hands its refresh method to the stored action.
            TipoGrafico = new TipoGraficoMovimentacaoComboBox(_atualizarGraficosAction);
        }

        public void ProjectedAsListaViewModel()
        {
        }

        public ICommand ImprimirGraficoCommand { get; set; }

        public override void Dispose()
        {
            TipoGrafico?.Dispose();
            TipoGrafico = null;

            base.Dispose();
        }
    }
}
