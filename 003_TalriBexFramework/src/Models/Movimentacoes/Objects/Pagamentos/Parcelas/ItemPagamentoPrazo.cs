/*
 * One installment of a deferred payment: its order, due date, numeric reference and value. Each is
 * stored as given, without validation or rounding, and has a private setter that no member assigns
 * after construction.
 */
using System;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Parcelas
{
    public class ItemPagamentoPrazo
    {
        public ItemPagamentoPrazo(int ordem, DateTime vencimento, long referencia, decimal valor)
        {
            Ordem = ordem;
            Vencimento = vencimento;
            Referencia = referencia;
            Valor = valor;
        }

        public int Ordem { get; private set; }
        public DateTime Vencimento { get; private set; }
        public long Referencia { get; private set; }
        public decimal Valor { get; private set; }
    }
}
