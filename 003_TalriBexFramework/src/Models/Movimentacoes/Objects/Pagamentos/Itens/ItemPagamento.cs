/*
 * Base for a payment entry: a code, a description and a value. The value is stored exactly as
 * given, without the two-decimal rounding used for item totals.
 */
namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens
{
    public abstract class ItemPagamento
    {
        protected ItemPagamento(int codigo, string descricao, decimal valor)
        {
            Codigo = codigo;
            Descricao = descricao;
            Valor = valor;
        }

        public int Codigo { get; private set; }
        public string Descricao { get; private set; }
        public decimal Valor { get; private set; }
    }
}
