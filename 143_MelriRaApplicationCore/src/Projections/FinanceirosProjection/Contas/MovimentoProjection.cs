/*
 * Projects account movement entities into MovimentoDto objects. The credit/debit part is flattened
 * into an editable value, an absolute value and a credit flag. Cost centre, chart-of-accounts and
 * person data are handed to their own projections. The collection overload maps each movement
 * through the single-item projection.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Contas
{
    public static class MovimentoProjection
    {
        public static MovimentoDto ProjectedAsDto(this Movimento movimento)
        {
            // A null movement gives MovimentoDtoNull, never null.
            if (movimento.IsNull())
                return new MovimentoDtoNull();

            // Valor comes from CreditoDebito.ValorEditavel and ValorAbsoluto from
            // CreditoDebito.Valor. Credito is true only when the runtime CreditoDebito is a
            // Credito, so any other subtype is reported as not a credit. CreditoDebito is read
            // without a check, so it must be set. Optional text fields go through
            // ToStringEmptyWhenNull, and HistoricosToText goes through ToListEmptyWhenNull.
            return new MovimentoDto
            {
                Id = movimento.Id.ToString(),
                Data = movimento.Data,
                Historico = movimento.Historico,
                Descricao = movimento.Descricao,
                Valor = movimento.CreditoDebito.ValorEditavel,
                ValorAbsoluto = movimento.CreditoDebito.Valor,
                Credito = movimento.CreditoDebito.Is<Credito>(),
                NomeEmpresa = movimento.NomeEmpresa,
                DescricaoConta = movimento.DescricaoConta,
                CentroCusto = movimento.CentroCusto.ProjectedAsDto(),
                PlanoConta = movimento.PlanoConta.ProjectedAsDto(),
                IsLancamentoManual = movimento.IsLancamentoManual,
                Pessoa = movimento.Pessoa.ProjectedAsDto(),
                Especie = movimento.Especie.ToStringEmptyWhenNull(),
                Documento = movimento.Documento.ToStringEmptyWhenNull(),
                IsEstorno = movimento.IsEstorno,
                ReferenciaLancamentoOrigem = movimento.ReferenciaLancamentoOrigem.ToStringEmptyWhenNull(),
                Conciliado = movimento.Conciliado,
                HistoricosToText = movimento.HistoricosToText.ToListEmptyWhenNull()
            };
        }

        public static IEnumerable<MovimentoDto> ProjectedAsCollectionDto(this IEnumerable<Movimento> movimentos)
        {
            var movimentosList = movimentos.ToListEmptyWhenNull();

            // An empty input gives an empty List<MovimentoDtoNull>; otherwise the Select is
            // deferred and re-runs each projection, including the nested ones, every time the
            // result is enumerated.
            return movimentosList.Any() ? movimentosList.Select(ProjectedAsDto) : new List<MovimentoDtoNull>();
        }
    }
}
