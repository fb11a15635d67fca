/*
 * Maps a quantity-based COFINS group to PisCofinsDto with the amount, CST, quantity base and
 * amount per unit. Percentual and ValorBaseCalculo are left at their defaults.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class CofinsQtdeProjection
    {
        public static PisCofinsDto ProjectedAsDto(this COFINSQtde cofins)
        {
            return new PisCofinsDto
            {
                Valor = cofins.vCOFINS,
                CST = cofins.CST,
                QuantidadeBaseCalculo = cofins.qBCProd,
                ValorUnidade = cofins.vAliqProd
            };
        }
    }
}
