/*
 * Top-level view model of the account chart. It keeps the caller's action and builds the
 * ContasComboBox from it only when ProjectedAsViewModel runs. It also exposes a print command,
 * which sends the command parameter plus the Tag and Descricao of the currently selected chart
 * type to the print service from DadosSistema.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosContas.TiposGraficosContas;
using System.Collections.Generic;
using System.Windows.Input;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosContas
{
    public class GraficoContasViewModel : ViewModelValidationBase, IViewModelBase
    {
        private readonly Action<Action<IEnumerable<ContaMovimentacaoDto>>> _atualizarGraficosContasAction;

        public GraficoContasViewModel(Action<Action<IEnumerable<ContaMovimentacaoDto>>> atualizarGraficosContasAction)
        {
            _atualizarGraficosContasAction = atualizarGraficosContasAction;
            ImprimirGraficoCommand = new DelegateCommand<object>(ImprimirGrafico);
        }

        private void ImprimirGrafico(object obj)
        {
            // The null-conditionals let printing run before ProjectedAsViewModel or before a chart
            // type is selected; the tag and description then reach the service as null.
            DadosSistema.GetImpressaoGraficoService().ImprimirGrafico(obj, Contas?.TipoGrafico?.Selecionado?.Tag, Contas?.TipoGrafico?.Selecionado?.Descricao);
        }

        public ContasComboBox Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        public void ProjectedAsViewModel()
        {
            Contas = new ContasComboBox(_atualizarGraficosContasAction);
        }

        public void ProjectedAsListaViewModel()
        {
        }

        public ICommand ImprimirGraficoCommand { get; set; }

        /// <summary>
        /// Releases the account selector before the base class cleans up.
        /// </summary>
        public override void Dispose()
        {
            Contas?.Dispose();
            Contas = null;
            base.Dispose();
        }
    }
}
