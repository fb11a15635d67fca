/*
 * Desconto is the discount operation. Calcular takes the amount computed by the base operation and
 * subtracts it from the installment value, keeping the difference in ValorCalculadoParcela. It
 * returns only the discount amount. CalcularValoresParcela records that amount as the
 * installment's discount and zeroes the surcharge.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    public class Desconto : TipoOperacao
    {
        public override decimal Calcular(decimal valorParcela)
        {
            var result = base.Calcular(valorParcela);

            ValorCalculadoParcela = valorParcela - result;

            return result;
        }
        public override decimal ObterValorParaCalculoRemanescente()
        {
            return ValorQuitado;
        }
        
        public override void CalcularValoresParcela(decimal valorParcela)
        {
            ValorAcrescimoParcela = 0;
            ValorDescontoParcela = this.Calcular(valorParcela);
        }
    }
}
