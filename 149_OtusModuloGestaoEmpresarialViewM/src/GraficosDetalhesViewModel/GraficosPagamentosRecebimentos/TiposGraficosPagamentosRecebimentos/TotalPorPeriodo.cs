/*
 * Produces a two-bar summary for the whole period. AtualizarGrafico sums ValorTotal separately for
 * payment DTOs and for receivable DTOs, counting only entries whose situation code is 1 or 2. It
 * publishes the two sums as a new list labelled Pagamentos and Recebimentos, in that order.
 * Dispose releases the current list and clears the property. Codigo 2 and Tag identify this chart
 * type.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto;
using ViewModelBase = MelriRa.Infrastructure.Crosscutting.Mvvm.ViewModelValidationBase;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosPagamentosRecebimentos.TiposGraficosPagamentosRecebimentos
{
    public class TotalPorPeriodo : TipoGraficoPagamentoRecebimento, IDisposable
    {
        public override string Descricao
        {
            get
            {
                return "Total de contas à pagar e receber no período";
            }
        }

        public override int Codigo
        {
            get
            {
                return 2;
            }
        }

        public override string Tag
        {
            get { return "PagamentoRecebimentoTotalPorPeriodo"; }
        }

        public Lista<DescricaoValor> TotalPagamentosRecebimentos
        {
            get { return GetProperty(() => TotalPagamentosRecebimentos); }
            set { SetProperty(() => TotalPagamentosRecebimentos, value); }
        }

        public override void AtualizarGrafico(IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> pagamentosRecebimentos)
        {
            // Sum over an empty selection is zero, so a period with no matching payments still
            // gives a Pagamentos bar of 0 rather than an exception. The input and every Situacao
            // must be non-null, or the query throws when it reaches them.
            var totalPagamentos =
                    pagamentosRecebimentos
                    .Where(p => p is PagamentoGestaoEmpresarialDto)
                    .AsEnumerable()
                    .Where(p => p.Situacao.Codigo == 1 || p.Situacao.Codigo == 2)
                    .Select(p => p.ValorTotal)
                    .Select(valor => valor).Sum();

            var totalRecebimentos =
                pagamentosRecebimentos.Where(p => p is RecebimentoGestaoEmpresarialDto)
                .AsEnumerable()
                .Where(r => r.Situacao.Codigo == 1 || r.Situacao.Codigo == 2)
                .Select(r => r.ValorTotal)
                .Select(valor => valor).Sum();

            // A new list is built on every call instead of clearing the old one, so the setter
            // always receives a different instance, filled with the two bars after assignment.
            TotalPagamentosRecebimentos = new Lista<DescricaoValor>();
            TotalPagamentosRecebimentos.Adicionar(new DescricaoValor("Pagamentos", totalPagamentos));
            TotalPagamentosRecebimentos.Adicionar(new DescricaoValor("Recebimentos", totalRecebimentos));
        }
        public void Dispose()
        {
            TotalPagamentosRecebimentos?.Dispose();
            TotalPagamentosRecebimentos = null;
        }
    }
}
