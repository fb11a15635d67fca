using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    /// <summary>
    /// Interface que refere-se a comportar as propriedades do terminal Pos.
    /// </summary>
    public interface ITerminalPos : IItemPagamento
    {
        /// <summary>
        /// Método responsável por adicionar pagamento transação.
        /// </summary>
        /// <param name="pagamentoTransacao">Pagamento Transação a ser adicionado.</param>
        void AdicionarPagamentoTransacao(PagamentoTransacaoDto pagamentoTransacao);

        /// <summary>
        /// Método responsável por retornar pagamentos das transações.
        /// </summary>
        IList<PagamentoTransacaoDto> PagamentosTransacoes { get; }
    }
}
