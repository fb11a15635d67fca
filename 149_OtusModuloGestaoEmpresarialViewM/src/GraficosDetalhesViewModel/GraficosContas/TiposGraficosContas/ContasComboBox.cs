/*
 * Holds the list of accounts and, for the selected account, the chart-type selector. The
 * constructor hands its AtualizarContas method to the caller's action, so whoever holds that
 * callback can push a fresh set of accounts. Each push rebuilds the list, and each selection
 * change in the list rebuilds TipoGrafico from that account's movements.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosContas.TiposGraficosContas
{
    public class ContasComboBox : BindableBase, IDisposable
    {
        public ContasComboBox(Action<Action<IEnumerable<ContaMovimentacaoDto>>> atualizarGraficosContasAction)
        {
            atualizarGraficosContasAction(AtualizarContas);
        }

        public Lista<ContaMovimentacaoDto> ContasMovimentacao
        {
            get { return GetProperty(() => ContasMovimentacao); }
            set { SetProperty(() => ContasMovimentacao, value); }
        }

        public TipoGraficoContaComboBox TipoGrafico
        {
            get { return GetProperty(() => TipoGrafico); }
            set { SetProperty(() => TipoGrafico, value); }
        }

        private void AtualizarContas(IEnumerable<ContaMovimentacaoDto> contasMovimentacao)
        {
            // Unhooks the previous list first, so a replaced list can no longer rebuild
            // TipoGrafico.
            if (HelperObject.IsNotNull(ContasMovimentacao))
            {
                ContasMovimentacao.AlterouItemSelecionadoEvent -= ContasMovimentacaoOnAlterouItemSelecionadoEvent;
            }

            ContasMovimentacao = new Lista<ContaMovimentacaoDto>();
            // Subscribing before Adicionar and PosicionarNoPrimeiro means any selection change
            // they raise already reaches the handler.
            ContasMovimentacao.AlterouItemSelecionadoEvent += ContasMovimentacaoOnAlterouItemSelecionadoEvent;

            ContasMovimentacao.Adicionar(contasMovimentacao);
            ContasMovimentacao.PosicionarNoPrimeiro();
        }

        private void ContasMovimentacaoOnAlterouItemSelecionadoEvent(object sender, ContaMovimentacaoDto contaMovimentacao)
        {
            // A new selector is built for each selected account, and it computes every chart type
            // from that account's Movimentos.
            TipoGrafico = new TipoGraficoContaComboBox(contaMovimentacao.Movimentos);
        }

        public void Dispose()
        {
            if (HelperObject.IsNotNull(ContasMovimentacao))
            {
                ContasMovimentacao.AlterouItemSelecionadoEvent -= ContasMovimentacaoOnAlterouItemSelecionadoEvent;
            }

            ContasMovimentacao?.Dispose();
            TipoGrafico?.Dispose();
            ContasMovimentacao = null;
            TipoGrafico = null;
        }
    }
}
