/*
 * Converts a customer-relationship domain object into its DTO, and sales movements into report
 * rows for a period. The DTO copies the receivable, received, overdue, corrected, credit-limit and
 * payable amounts as they are, and hands the product history and the person to their own
 * projections. The collection method turns a null input into an empty list. It then projects each
 * movement through the single-item method, which starts from the movement's own total and lets a
 * callback for CupomFiscal overwrite it with TotalR.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.RelacionamentoCliente;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacionamentoCliente;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.RelacionamentoCliente
{
    public static class RelacionamentoClienteProjection
    {
        /// <summary>
        /// The argument must be non-null, because its members are read directly with no guard. Null
        /// handling for the nested product history and person is left to their own projections.
        /// </summary>
        public static RelacionamentoClienteDto ProjectedAsDto(this MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacionamentoCliente.RelacionamentoCliente relacionamentoCliente)
        {
            var relacionamentoClienteDto = new RelacionamentoClienteDto
            {
                HistoricoAcumuladoProduto = HistoricoAcumuladoProdutoProjection.ProjectedAsCollectionAcumuladoProdutoDto(relacionamentoCliente.HistoricoAcumuladoProduto),
                ValorReceber = relacionamentoCliente.ValorReceber,
                ValorRecebido = relacionamentoCliente.ValorRecebido,
                ValorAtrasado = relacionamentoCliente.ValorAtrasado,
                ValorReceberCorrigido = relacionamentoCliente.ValorReceberCorrigido,
                LimiteCredito = relacionamentoCliente.LimiteCredito,
                SaldoLimiteCredito = relacionamentoCliente.SaldoLimiteCredito,
                ValorPagar = relacionamentoCliente.ValorPagar,
                ValorPagarAtrasado = relacionamentoCliente.ValorPagarAtrasado,
                ValorPago = relacionamentoCliente.ValorPago,
                Pessoa = relacionamentoCliente.Pessoa.ProjectedAsDto(),
            };

            return relacionamentoClienteDto;
        }
        
        public static IEnumerable<VendaPeriodoDto> ProjectedAsCollectionMovimentacaoRelatorioBaseDto(this IEnumerable<Movimentacao> movimentacoes)
        {
            // Normalising null to an empty list means callers get an empty sequence rather than an
            // exception.
            var listaMovimentacoes = HelperIEnumerable.ToListEmptyWhenNull(movimentacoes);
            // Select is deferred, so each movement is projected only when the result is
            // enumerated, and again on every enumeration.
            return listaMovimentacoes.Select(x => x.ProjectedAsMovimentacaoRelatorioBaseDto());
        }

            public static VendaPeriodoDto ProjectedAsMovimentacaoRelatorioBaseDto(this Movimentacao movimentacao)
        {

            // Total is first set from the movement, so any movement that the callback below does
            // not handle keeps its plain Total.
            var movimentacaoRelatorioBaseDto = new VendaPeriodoDto
            {
                DataHoraEmissao = movimentacao.DataHoraEmissao,
                Total = movimentacao.Total
            };
            // The callback captures the DTO built above and changes its Total in place.
            HelperObject.ToDo<CupomFiscal>(movimentacao, cupomFiscal =>
            {
                movimentacaoRelatorioBaseDto.Total = cupomFiscal.TotalR;
            });

            return movimentacaoRelatorioBaseDto;
        }
    }
}
