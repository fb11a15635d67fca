/*
 * Builds three daily series of entry totals, one for each origin, for the per-day entry chart.
 * Each series filters movements by Tipo, and for manual entries and electronic invoices keeps only
 * Situacao 2. It groups the matches by the calendar day of DataHoraEmissao and sums Total into one
 * DataHoraValor per day. Assigning through the bindable properties notifies the bound chart.
 */
using System.Collections.Generic;
using System.Linq;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes.TiposGraficosMovimentacoes
{
    public class TotalEntradaPorDia : TipoGraficoMovimentacao
    {
        public override string Descricao => "Total de entradas por origem e por dia";

        public override int Codigo => 3;

        public override string Tag => "MovimentacaoTotalEntradaPorDia";

        public IEnumerable<DataHoraValor> Compras
        {
            get { return GetProperty(() => Compras); }
            set { SetProperty(() => Compras, value); }
        }

        public IEnumerable<DataHoraValor> PedidosCompra
        {
            get { return GetProperty(() => PedidosCompra); }
            set { SetProperty(() => PedidosCompra, value); }
        }

        public IEnumerable<DataHoraValor> NotasFiscaisEletronicasEntrada
        {
            get { return GetProperty(() => NotasFiscaisEletronicasEntrada); }
            set { SetProperty(() => NotasFiscaisEletronicasEntrada, value); }
        }

        public override void AtualizarGrafico(IEnumerable<MovimentacaoGraficoDto> movimentacoes)
        {
            // Grouping uses Date, so the time of day is dropped: entries of 100 and 50 on one day
            // and 30 on the next give two points, 150 and 30. Days with no match get no point.
            // AsEnumerable does not materialize anything, so the query re-reads movimentacoes each
            // time the chart enumerates it.
            Compras = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.EntradaManual && m.Situacao == 2 && m.Situacao != 4)
                                   .GroupBy(m => m.DataHoraEmissao.Date)
                                   .Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)))
                                   .AsEnumerable();

            // Purchase orders are counted whatever their Situacao.
            PedidosCompra = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.PedidoDeCompra)
                                         .GroupBy(m => m.DataHoraEmissao.Date)
                                         .Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)))
                                         .AsEnumerable();

            NotasFiscaisEletronicasEntrada = movimentacoes.Where(m => m.Tipo == TipoMovimentacao.NotaFiscalEletronica && m.Situacao == 2 && m.Situacao != 4)
                                                          .GroupBy(m => m.DataHoraEmissao.Date)
                                                          .Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)))
                                                          .AsEnumerable();
        }
    }
}
