using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos
{
    /// <summary>
    /// Electronic card payment, ECF species 2.
    /// </summary>
    public class PagamentoTef : Pagamento
    {
        public PagamentoTef(decimal valor) : base(2, valor)
        {
        }

        /// <summary>
        /// Same mapping as the card-terminal payment; a runtime error is thrown if the dynamic item
        /// lacks a member or casts fail.
        /// </summary>
        public override void AdicionarInformacaoTransacao(dynamic itemTransacao)
        {
            InformacoesTransacoes.Add(new ItemPagamentoCartao((int) itemTransacao.CodigoAutorizacaoTransacao, (string) itemTransacao.Rede,
                (bool) itemTransacao.Debito, (decimal) itemTransacao.Valor));
        }
    }
}
