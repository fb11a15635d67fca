/*
 * Reduces movements to three totals for the whole period, one per entry origin, and publishes them
 * as a labelled list for the per-period chart. The filters follow the daily entry chart, except
 * that invoices are matched by NotaFiscalEletronicaEntrada. Disposing releases the published list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes.TiposGraficosMovimentacoes
{
    public class TotalEntradaPorPeriodo : TipoGraficoMovimentacao, IDisposable
    {
        public override string Descricao => "Total de entradas por origem no período";

        public override int Codigo => 4;

        public override string Tag => "MovimentacaoTotalEntradaPorPeriodo";

        public Lista<DescricaoValor> TotalMovimentacoesEntradaPorOrigem
        {
            get { return GetProperty(() => TotalMovimentacoesEntradaPorOrigem); }
            set { SetProperty(() => TotalMovimentacoesEntradaPorOrigem, value); }
        }

        public override void AtualizarGrafico(IEnumerable<MovimentacaoGraficoDto> movimentacoes)
        {
            // Sum over an empty sequence returns zero, so an origin with no movements still
            // appears with a zero total.
            var totalCompras = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.EntradaManual && m.Situacao == 2 && m.Situacao != 4)
                                            .Select(m => m.Total).Select(total => total).Sum();

            var totalPedidosCompra = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.PedidoDeCompra)
                                                  .Select(m => m.Total).Select(total => total).Sum();

            var totalNotasFiscaisEletronicas = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.NotaFiscalEletronicaEntrada && m.Situacao == 2 && m.Situacao != 4)
                                                            .Select(m => m.Total).Select(total => total).Sum();

            // A new list is built on each refresh and always holds the origins in this order. For
            // example, sums of 100, 0 and 250 give three entries with those values.
            TotalMovimentacoesEntradaPorOrigem = new Lista<DescricaoValor>();
            TotalMovimentacoesEntradaPorOrigem.Adicionar(new DescricaoValor("Compras", totalCompras));
            TotalMovimentacoesEntradaPorOrigem.Adicionar(new DescricaoValor("Pedidos de compra", totalPedidosCompra));
            TotalMovimentacoesEntradaPorOrigem.Adicionar(new DescricaoValor("Notas fiscais eletrônicas", totalNotasFiscaisEletronicas));
        }

        public void Dispose()
        {
            // The null check covers disposal before any refresh has created the list.
            TotalMovimentacoesEntradaPorOrigem?.Dispose();
            TotalMovimentacoesEntradaPorOrigem = null;
        }
    }
}
