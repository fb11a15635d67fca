/*
 * Builds the per-day chart series for payables and receivables. AtualizarGrafico splits the
 * incoming entries by concrete DTO type and keeps only those whose situation code is 1 or 2. It
 * then groups them by calendar day of inclusion and sums ValorTotal for each day. The results go
 * into Pagamentos and Recebimentos, which the chart reads. Codigo 1 and Tag identify this chart
 * type among the TipoGraficoPagamentoRecebimento variants.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;
using System.Collections.Generic;
using System.Linq;
using ViewModelBase = MelriRa.Infrastructure.Crosscutting.Mvvm.ViewModelValidationBase;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosPagamentosRecebimentos.TiposGraficosPagamentosRecebimentos
{
    public class TotalPorDia : TipoGraficoPagamentoRecebimento
    {

        public override string Descricao
        {
            get
            {
                return "Total de contas à pagar e receber por dia";
            }
        }
        public override int Codigo
        {
            get
            {
                return 1;
            }
        }
        public override string Tag
        {
            get { return "PagamentoRecebimentoTotalPorDia"; }
        }
        /// <summary>
        /// Replaced as a whole on each AtualizarGrafico call and never changed in place.
        /// </summary>
        public IEnumerable<DataHoraValor> Pagamentos
        {
            get { return base.GetProperty(() => Pagamentos); }
            set { base.SetProperty(() => Pagamentos, value); }
        }
        public IEnumerable<DataHoraValor> Recebimentos
        {
            get { return base.GetProperty(() => Recebimentos); }
            set { base.SetProperty(() => Recebimentos, value); }
        }
        public override void AtualizarGrafico(IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> pagamentosRecebimentos)
        {
            // Grouping on .Date drops the time of day. For example, entries worth 100 at 10:00 and
            // 50 at 15:30 on the same day become one point for that day with 150. Groups follow
            // the order in which each day first appears in the input, not date order. ToList
            // stores a snapshot rather than a query that would run again on each read.
            Pagamentos = pagamentosRecebimentos
                .Where(p => p is PagamentoGestaoEmpresarialDto)
                .AsEnumerable()
                .Where(p => p.Situacao.Codigo == 1 || p.Situacao.Codigo == 2)
                .GroupBy(p => p.DataInclusao.Date)
                .Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.ValorTotal))).ToList();

            Recebimentos = pagamentosRecebimentos
            .Where(p => p is RecebimentoGestaoEmpresarialDto)
            .AsEnumerable()
            .Where(r => r.Situacao.Codigo == 1 || r.Situacao.Codigo == 2)
            .GroupBy(p => p.DataInclusao.Date)
            .Select(lancamento => new DataHoraValor(lancamento.Key, lancamento.Sum(c => c.ValorTotal))).ToList();
        }
    }
}
