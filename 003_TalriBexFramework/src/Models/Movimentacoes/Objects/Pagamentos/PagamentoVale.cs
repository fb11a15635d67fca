/*
 * Voucher payment built on Pagamento with fixed code 5. Each transaction detail is appended as an
 * ItemPagamentoVale read from dynamic members.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos
{
    public class PagamentoVale : Pagamento
    {
        public PagamentoVale(decimal valor) : base(5, valor) { }

        public override void AdicionarInformacaoTransacao(dynamic itemTransacao)
        {
            // The dynamic casts fail at runtime if a member is missing or not convertible, so
            // nothing is added.
            InformacoesTransacoes.Add(new ItemPagamentoVale((int)itemTransacao.Codigo, (string)itemTransacao.Descricao, (decimal)itemTransacao.Valor, (decimal)itemTransacao.ValorPago));
        }
    }
}
