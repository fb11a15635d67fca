using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;

namespace TalriBex.Framework.Models.PagamentosRecebimentos.Objects.MovimentoContas
{
    /// <summary>
    /// Direction and value of an account entry.
    /// </summary>
    public class CreditoDebito
    {
        public CreditoDebito(TipoCreditoDebito tipoCreditoDebito, decimal valor)
        {
            TipoCreditoDebito = tipoCreditoDebito;
            Valor = valor;
        }

        public TipoCreditoDebito TipoCreditoDebito { get; private set; }
        public decimal Valor { get; private set; }
    }

    /// <summary>
    /// No direction set yet: the enum's default and a zero value.
    /// </summary>
    public class CreditoDebitoNull : CreditoDebito
    {
        public CreditoDebitoNull() : base(default(TipoCreditoDebito), 0)
        {
        }
    }
}
