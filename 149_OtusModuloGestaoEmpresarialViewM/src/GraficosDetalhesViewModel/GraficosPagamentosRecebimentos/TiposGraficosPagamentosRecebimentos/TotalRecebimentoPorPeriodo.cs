/*
 * Chart type with code 3 over payments and receipts. AtualizarGrafico keeps only receipts and
 * totals them per situation code into a list of "Atrasados", "Pendentes" and "Quitados", in that
 * order; Dispose releases the list. Each call replaces the list with a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosPagamentosRecebimentos.TiposGraficosPagamentosRecebimentos
{
    public class TotalRecebimentoPorPeriodo : TipoGraficoPagamentoRecebimento, IDisposable
    {
        public override string Descricao => "Total de recebimentos por situação no período de inclusão";

        public override int Codigo => 3;

        public override string Tag => "PagamentoRecebimentoTotalRecebimentoPorPeriodo";

        public Lista<DescricaoValor> TotalRecebimentosPorSituacao
        {
            get { return GetProperty(() => TotalRecebimentosPorSituacao); }
            set { SetProperty(() => TotalRecebimentosPorSituacao, value); }
        }

        public override void AtualizarGrafico(IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> pagamentosRecebimentos)
        {
            // Filters by runtime type, so only RecebimentoGestaoEmpresarialDto instances are
            // counted and payments are ignored.
            var recebimentos = pagamentosRecebimentos.Where(p =>
                p is RecebimentoGestaoEmpresarialDto).AsEnumerable();

            // Each situation sums a different field: code 2 uses ValorTotal, code 1 uses Valor and
            // code 3 uses ValorQuitacao. A code-1 receipt with Valor 100 and a code-2 receipt with
            // ValorTotal 120 give Atrasados 120, Pendentes 100 and Quitados 0; other codes count
            // nowhere.
            var totalAtrasados = recebimentos.Where(r => r.Situacao.Codigo == 2).Select(r => r.ValorTotal).Sum(valor => valor);
            var totalPendentes = recebimentos.Where(r => r.Situacao.Codigo == 1).Select(r => r.Valor).Sum(valor => valor);
            var totalQuitados = recebimentos.Where(r => r.Situacao.Codigo == 3).Select(r => r.ValorQuitacao).Sum(valor => valor);

            TotalRecebimentosPorSituacao = new Lista<DescricaoValor>();
            TotalRecebimentosPorSituacao.Adicionar(new DescricaoValor("Atrasados", totalAtrasados));
            TotalRecebimentosPorSituacao.Adicionar(new DescricaoValor("Pendentes", totalPendentes));
            TotalRecebimentosPorSituacao.Adicionar(new DescricaoValor("Quitados", totalQuitados));
        }

        public void Dispose()
        {
            TotalRecebimentosPorSituacao?.Dispose();
            TotalRecebimentosPorSituacao = null;
        }
    }
}
