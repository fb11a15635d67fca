/*
 * Reduces movement records to two totals, inflows and outflows, using the same type lists and
 * Situacao filter as the per-day chart. The totals are exposed as a two-entry list for display.
 * AtualizarGrafico rebuilds that list on each call, and Dispose releases it and clears the
 * property.
 */
namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes.TiposGraficosMovimentacoes
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using GraficosBase;

    public class TotalPorPeriodo : TipoGraficoMovimentacao, IDisposable
    {
        public override string Descricao => "Total de entradas e saídas no período";

        public override int Codigo => 2;

        public override string Tag => "MovimentacaoTotalPorPeriodo";

        public Lista<DescricaoValor> TotalMovimentacoes
        {
            get => GetProperty(() => TotalMovimentacoes);
            set => SetProperty(() => TotalMovimentacoes, value);
        }

        public override void AtualizarGrafico(IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial.MovimentacaoGraficoDto> movimentacoes)
        {
            // Unlike the per-day chart, both sums run at once here. Sum over no matching records
            // yields zero, so a period without inflows still shows an Entradas entry of 0.
            var totalEntradas = movimentacoes
                .Where(m => (m.Tipo == TipoMovimentacao.EntradaManual || m.Tipo == TipoMovimentacao.PedidoEntradaProduto) && m.Situacao == 2 && m.Situacao != 4)
                .Select(m => m.Total)
                .Sum(total => total);
            var totalSaidas = movimentacoes
                .Where(m => (m.Tipo == TipoMovimentacao.SaidaManual || m.Tipo == TipoMovimentacao.AudiovisualSaidaManual || m.Tipo == TipoMovimentacao.PedidoLocacao || m.Tipo == TipoMovimentacao.PedidoLocacaoFinalizado
                || m.Tipo == TipoMovimentacao.PedidoVenda || m.Tipo == TipoMovimentacao.DevolucaoMercadoria) && m.Situacao == 2 && m.Situacao != 4)
                .Select(m => m.Total)
                .Sum(total => total);

            // Each call builds a fresh list instead of appending to the old one, so after an
            // update the property holds only these two entries, Entradas first, then Saídas.
            TotalMovimentacoes = new Lista<DescricaoValor>();
            TotalMovimentacoes.Adicionar(new DescricaoValor("Entradas", totalEntradas));
            TotalMovimentacoes.Adicionar(new DescricaoValor("Saídas", totalSaidas));
        }

        /// <summary>
        /// Can be called before any update or more than once. The null check skips an absent list,
        /// and clearing the property makes a repeat call do nothing. A later AtualizarGrafico
        /// creates a new list again.
        /// </summary>
        public void Dispose()
        {
            TotalMovimentacoes?.Dispose();
            TotalMovimentacoes = null;
        }
    }
}
