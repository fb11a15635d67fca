/*
 * Projects ContaMovimentacao entities into ContaMovimentacaoDto. These carry the account
 * description, balance, period balance and period credit and debit totals, plus their movements. A
 * null single entity yields a ContaMovimentacaoDtoNull. A null or empty sequence yields an empty
 * list. Movements are converted by a separate ProjectedAsCollectionDto overload for their own
 * type.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Contas
{
    public static class ContaMovimentacaoProjection
    {
        public static ContaMovimentacaoDto ProjectedAsDto(this ContaMovimentacao contaMovimentacao)
        {
            if (contaMovimentacao.IsNull())
            {
                // Returns a ContaMovimentacaoDtoNull object, not null, so callers can tell a
                // missing account by its type.
                return new ContaMovimentacaoDtoNull();
            }

            // Id uses plain ToString. Movimentos is projected by the movement collection overload,
            // not by the method below.
            return new ContaMovimentacaoDto
            {
                Id = contaMovimentacao.Id.ToString(),
                Descricao = contaMovimentacao.Descricao,
                Saldo = contaMovimentacao.Saldo,
                SaldoPeriodo = contaMovimentacao.SaldoPeriodo,
                CreditoPeriodo = contaMovimentacao.CreditoPeriodo,
                DebitoPeriodo = contaMovimentacao.DebitoPeriodo,
                Movimentos = contaMovimentacao.Movimentos.ProjectedAsCollectionDto()
            };
        }

        public static IEnumerable<ContaMovimentacaoDto> ProjectedAsCollectionDto(this IEnumerable<ContaMovimentacao> contasMovimentacao)
        {
            // A null input becomes an empty list before the Any check.
            var listContasMovimentacao = contasMovimentacao.ToListEmptyWhenNull();

            if (listContasMovimentacao.Any())
            {
                // Deferred Select; each element is projected when the sequence is enumerated.
                return listContasMovimentacao.Select(ProjectedAsDto);
            }

            // For no input this is an empty list; it holds no ContaMovimentacaoDtoNull objects.
            return new List<ContaMovimentacaoDtoNull>();
        }
    }
}
