/*
 * Breaks payments into three totals by situation code and ignores receivables. Code 2 is labelled
 * Atrasados, code 1 Pendentes and code 3 Quitados. Each total sums a different amount: ValorTotal
 * for code 2, Valor for code 1 and ValorQuitacao for code 3. The totals are published as a new
 * three-item list in that fixed order. Dispose releases the list and clears the property, and
 * Codigo 4 with Tag identify this chart type.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;
using ViewModelBase = MelriRa.Infrastructure.Crosscutting.Mvvm.ViewModelValidationBase;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto;


namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosPagamentosRecebimentos.
    TiposGraficosPagamentosRecebimentos
{
    public class TotalPagamentoNoPeriodo : TipoGraficoPagamentoRecebimento, IDisposable
    {
        public override string Descricao
        {
            get { return "Total de pagamentos por situação no período de inclusão"; }
        }

        public override int Codigo
        {
            get
            {
                return 4;
            }
        }

        public override string Tag
        {
            get { return "PagamentoRecebimentoTotalPagamentoNoPeriodo"; }
        }

        public Lista<DescricaoValor> TotalPagamentosPorSituacao
        {
            get { return GetProperty(() => TotalPagamentosPorSituacao); }
            set { SetProperty(() => TotalPagamentosPorSituacao, value); }
        }


        public override void AtualizarGrafico(IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> pagamentosRecebimentos)
        {
            // Left as a lazy query, so each of the three sums below walks pagamentosRecebimentos
            // again and filters it afresh.
            var pagamentos =
                pagamentosRecebimentos.Where(p => p is PagamentoGestaoEmpresarialDto).AsEnumerable();

            // Entries with a code other than 1, 2 or 3 fall into no bucket and are left out. An
            // empty bucket totals 0.
            var totalPagamentosAtrasado = pagamentos.Where(p => p.Situacao.Codigo == 2)
                .Select(p => p.ValorTotal)
                .Select(valor => valor).Sum();

            var totalPagamentosPendente = pagamentos.Where(p => p.Situacao.Codigo == 1)
                .Select(p => p.Valor)
                .Select(valor => valor).Sum();

            var totalPagamentosQuitado = pagamentos.Where(p => p.Situacao.Codigo == 3)
                .Select(p => p.ValorQuitacao)
                .Select(valor => valor).Sum();

            TotalPagamentosPorSituacao = new Lista<DescricaoValor>();

            TotalPagamentosPorSituacao.Adicionar(new DescricaoValor("Atrasados", totalPagamentosAtrasado));
            TotalPagamentosPorSituacao.Adicionar(new DescricaoValor("Pendentes", totalPagamentosPendente));
            TotalPagamentosPorSituacao.Adicionar(new DescricaoValor("Quitados", totalPagamentosQuitado));
        }
        public void Dispose()
        {
            TotalPagamentosPorSituacao?.Dispose();
            TotalPagamentosPorSituacao = null;
        }
    }
}
