using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// Pending payments of one sale. Totals are recomputed from the list on every read and rounded
    /// to two places.
    /// </summary>
    public class TefRespostasPendentes : List<TefRespTxt>
    {
        public decimal SaldoAPagar { get; set; }

        /// <summary>
        /// Totaliza os pagamentos realizados já descontando o Saque
        /// </summary>
        public decimal TotalPago
        {
            // Cash back is already inside each ValorTotal, so it is subtracted here. Totals of
            // 150.00 with 50.00 cash back give 100.00.
            get { return (HelperDecimal.ArredondarParaDuasCasasDecimais(this.Sum(x => x.ValorTotal) - TotalSaque));}
        }

        public decimal TotalDesconto
        {
            get { return (HelperDecimal.ArredondarParaDuasCasasDecimais(this.Sum(x => x.Desconto))); }
        }

        public decimal TotalSaque
        {
            get { return (HelperDecimal.ArredondarParaDuasCasasDecimais(this.Sum(x => x.Saque))); }
        }

        /// <summary>
        /// Tem o objetivo de calcular o Saldo restante, ou seja, calcular quanto falta
        /// para pagar a venda e só FINANCEIRO (Ordem Zero) 
        /// </summary>
        public decimal SaldoRestante
        {
            // SALDO a PAGAR - Todos os pagamentos que tenham a Ordem Zero
            get
            {
                // Only order-zero payments count, each rounded to two places before summing. The
                // discount is added back, so it lowers the balance like a payment. For example,
                // 100.00 due and one payment with total 95.00, no cash back and discount 5.00
                // leave 0.00.
                return Math.Round( (SaldoAPagar - this.Where(x=>x.OrdemPagamento == 0)
                    .Sum(x =>
                    Math.Round(x.ValorTotal - 
                               x.Saque +
                               x.Desconto, 2))),2);
            }
        }

    }
}
