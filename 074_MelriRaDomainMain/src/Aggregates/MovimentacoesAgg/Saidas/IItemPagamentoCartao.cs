/*
 * Card payment item contract: its EspeciePagamento plus the transaction details listed in reports,
 * as IInformacaoTransacao entries.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public interface IItemPagamentoCartao
    {
        EspeciePagamento EspeciePagamento { get; }
        IEnumerable<IInformacaoTransacao> InformacoesTransacaoRelatorio { get; }
    }
}
