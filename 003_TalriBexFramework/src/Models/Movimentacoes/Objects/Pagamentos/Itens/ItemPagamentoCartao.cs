/*
 * Card payment entry with a debit flag. PessoaHistorico has a private setter that no member of
 * this class assigns, so it keeps its PessoaHistoricoNull default.
 */
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens
{
    public class ItemPagamentoCartao : ItemPagamento
    {
        public ItemPagamentoCartao(int codigo, string descricao, bool debito, decimal valor) : base(codigo, descricao, valor)
        {
            Debito = debito;
        }

        public bool Debito { get; private set; }
        public PessoaHistorico PessoaHistorico { get; private set; } = new PessoaHistoricoNull();
    }
}
