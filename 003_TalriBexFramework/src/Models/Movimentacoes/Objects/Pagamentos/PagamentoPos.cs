/*
 * POS card payment under ECF species code 7 that turns each transaction item it receives into a
 * card item.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos
{
    public class PagamentoPos : Pagamento
    {
        public PagamentoPos(decimal valor) : base(7, valor)
        {
        }

        public override void AdicionarInformacaoTransacao(dynamic itemTransacao)
        {
            // Members are bound at run time, so a missing member or an uncastable value throws
            // here instead of at compile time.
            InformacoesTransacoes.Add(new ItemPagamentoCartao((int) itemTransacao.CodigoAutorizacaoTransacao, (string) itemTransacao.Rede,
                (bool) itemTransacao.Debito, (decimal) itemTransacao.Valor));
        }
    }
}
