/*
 * Projects an account-movement entity, including its nested movements, into the flat DTO used by
 * the mobile side. If projection throws, the account Id is logged through a trace-source logger
 * and the original exception is rethrown.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class ContaMovimentacaoMobileProjection
    {
        public static ContaMovimentacaoMobileDto ProjectedAsMobileDto(this ContaMovimentacao contaMovimentacao)
        {
            try
            {
                // Unlike the other projections, null input gives a plain empty
                // ContaMovimentacaoMobileDto, not a null-object subclass.
                if (HelperObject.IsNull(contaMovimentacao))
                    return new ContaMovimentacaoMobileDto();

                // The Id is sent as a string. The period balances are copied unchanged, and
                // Movimentos is projected by its own collection extension.
                return new ContaMovimentacaoMobileDto
                {
                    Id = contaMovimentacao.Id.ToString(),
                    Descricao = contaMovimentacao.Descricao,
                    Saldo = contaMovimentacao.Saldo,
                    SaldoPeriodo = contaMovimentacao.SaldoPeriodo,
                    CreditoPeriodo = contaMovimentacao.CreditoPeriodo,
                    DebitoPeriodo = contaMovimentacao.DebitoPeriodo,

                    Movimentos = contaMovimentacao.Movimentos.ProjectedAsCollectionMobileDto()
                };
            }
            catch (Exception)
            {
                // The trace-source log factory is installed again on every failure before the log
                // is created.
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(string.Format("ContaMovimentacao ID: {0}", contaMovimentacao.Id));
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        public static IEnumerable<ContaMovimentacaoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<ContaMovimentacao> contasMovimentacao)
        {
            // Because Select is lazy, an exception from ProjectedAsMobileDto, and its log entry,
            // occurs when the caller enumerates, not when this method returns.
            var contaMovimentacaoLista = contasMovimentacao.ToListEmptyWhenNull();

            return contaMovimentacaoLista.Any() ? contaMovimentacaoLista.Select(ProjectedAsMobileDto) : Enumerable.Empty<ContaMovimentacaoMobileDto>();
        }
    }
}
