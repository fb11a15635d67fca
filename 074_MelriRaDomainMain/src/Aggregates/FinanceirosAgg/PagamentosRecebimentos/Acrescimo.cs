/*
 * Acrescimo is the surcharge operation. Calcular takes the amount computed by the base operation
 * and adds it to the installment value, keeping the sum in ValorCalculadoParcela. It returns only
 * the added amount. CalcularValoresParcela records that amount as the installment's surcharge and
 * zeroes the discount.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class Acrescimo : TipoOperacao
    {
        public override decimal Calcular(decimal valorParcela)
        {
            var result = base.Calcular(valorParcela);

            ValorCalculadoParcela = valorParcela + result;

            return result;
        }
        public override decimal ObterValorParaCalculoRemanescente()
        {
            return ValorQuitado;
        }

        public override void CalcularValoresParcela(decimal valorParcela)
        {
            ValorDescontoParcela = 0;
            ValorAcrescimoParcela = this.Calcular(valorParcela);
        }
    }
}
