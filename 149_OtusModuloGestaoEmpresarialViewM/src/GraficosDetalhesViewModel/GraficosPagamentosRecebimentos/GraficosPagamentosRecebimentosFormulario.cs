/*
 * Sets up the payments-and-receipts chart form. The Formulario subclass wraps a
 * GraficoPagamentosRecebimentosViewModel in a tab view model and registers it through
 * AdicionarProjetarAbas. The view model stores the caller's registration action. When
 * ProjectedAsViewModel builds the chart-type combo box, the combo box hands its update callback to
 * that action so the caller can push data later. Printing sends the chart object, the selected
 * type's tag and its description to the print service, and Dispose tears down the combo box before
 * the base.
 */
using System;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosPagamentosRecebimentos.TiposGraficosPagamentosRecebimentos;
using System.Collections.Generic;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosPagamentosRecebimentos
{
    public class GraficoPagamentosRecebimentosFormulario : Formulario
    {
        public GraficoPagamentosRecebimentosFormulario(Action<Action<IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto>>> atualizarGraficosPagamentosRecebimentosAction)
        {
            AdicionarProjetarAbas(new GraficosPagamentosRecebimentosAbaViewModel(new GraficoPagamentosRecebimentosViewModel(atualizarGraficosPagamentosRecebimentosAction)));
        }
    }

    public class GraficoPagamentosRecebimentosViewModel : ViewModelValidationBase, IViewModelBase
    {
        /// <summary>
        /// The combo box invokes this, not the view model: it receives the callback that refreshes
        /// every chart type with a data set.
        /// </summary>
        private readonly Action<Action<IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto>>> _atualizarGraficosPagamentosRecebimentosAction;

        public GraficoPagamentosRecebimentosViewModel(Action<Action<IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto>>> atualizarGraficosPagamentosRecebimentosAction)
        {
            _atualizarGraficosPagamentosRecebimentosAction = atualizarGraficosPagamentosRecebimentosAction;
            ImprimirGraficoCommand = new DelegateCommand<object>(ImprimirGrafico);
        }

        private void ImprimirGrafico(object obj)
        {
            // If ProjectedAsViewModel has not run yet, or nothing is selected, the
            // null-conditional chain passes null tag and description instead of throwing.
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, TipoGrafico?.Selecionado?.Tag, TipoGrafico?.Selecionado?.Descricao);
        }

        public TipoGraficoPagamentoRecebimentoComboBox TipoGrafico
        {
            get { return GetProperty(() => TipoGrafico); }
            set { SetProperty(() => TipoGrafico, value); }
        }

        public void ProjectedAsViewModel()
        {
            // Each call builds a new combo box, and its constructor registers its own update
            // callback through the stored action.
            TipoGrafico = new TipoGraficoPagamentoRecebimentoComboBox(_atualizarGraficosPagamentosRecebimentosAction);
        }

        public void ProjectedAsListaViewModel()
        {
        }

        public ICommand ImprimirGraficoCommand { get; set; }

        public override void Dispose()
        {
            // The combo box and its chart items are released before base.Dispose runs.
            TipoGrafico?.Dispose();
            TipoGrafico = null;
            base.Dispose();
        }
    }
}
