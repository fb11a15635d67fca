/*
 * Turns movement records into two per-day series for a chart, one for the two inflow types and one
 * for the six outflow types, each keeping only records whose Situacao is 2. AtualizarGrafico fills
 * Entradas and Saidas from the same input.
 */
namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes.TiposGraficosMovimentacoes
{
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using GraficosBase;

    public class TotalPorDia : TipoGraficoMovimentacao
    {
        public override string Descricao => "Total de entradas e saídas por dia";

        public override int Codigo => 1;

        public override string Tag => "MovimentacaoTotalPorDia";

        public IEnumerable<DataHoraValor> Entradas
        {
            get => GetProperty(() => Entradas);
            set => SetProperty(() => Entradas, value);
        }

        public IEnumerable<DataHoraValor> Saidas
        {
            get => GetProperty(() => Saidas);
            set => SetProperty(() => Saidas, value);
        }

        public override void AtualizarGrafico(IEnumerable<MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial.MovimentacaoGraficoDto> movimentacoes)
        {
            // Entradas gets a deferred query, not a list, so it reads movimentacoes again each
            // time it is enumerated. Grouping by DataHoraEmissao.Date drops the time: records of
            // 100 at 09:00 and 50 at 17:30 on one day give a single point of 150. Days appear in
            // the order they first occur in the input.
            Entradas = movimentacoes
                .Where(m => (m.Tipo == TipoMovimentacao.EntradaManual || m.Tipo == TipoMovimentacao.PedidoEntradaProduto) && m.Situacao == 2 && m.Situacao != 4)
                .GroupBy(m => m.DataHoraEmissao.Date)
                .Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)))
                .AsEnumerable();
            // Same grouping as Entradas, over the outflow types. A day with no matching record
            // gets no point at all, not a zero.
            Saidas = movimentacoes
                .Where(m => (m.Tipo == TipoMovimentacao.SaidaManual || m.Tipo == TipoMovimentacao.AudiovisualSaidaManual || m.Tipo == TipoMovimentacao.PedidoLocacao || m.Tipo == TipoMovimentacao.PedidoLocacaoFinalizado
                || m.Tipo == TipoMovimentacao.PedidoVenda || m.Tipo == TipoMovimentacao.DevolucaoMercadoria) && m.Situacao == 2 && m.Situacao != 4)
                .GroupBy(m => m.DataHoraEmissao.Date)
                .Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.Total)))
                .AsEnumerable();
        }
    }
}
