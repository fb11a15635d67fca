/*
 * Maps a COFINSOutr group to PisCofinsDto, copying both the percentage form (rate, calculation
 * base) and the quantity form (quantity base, amount per unit), along with the amount and CST.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class CofinsOutrProjection
    {
        public static PisCofinsDto ProjectedAsDto(this COFINSOutr cofins)
        {
            return new PisCofinsDto
            {
                Percentual = cofins.pCOFINS,
                Valor = cofins.vCOFINS,
                ValorBaseCalculo = cofins.vBC,
                CST = cofins.CST,
                QuantidadeBaseCalculo = cofins.qBCProd,
                ValorUnidade = cofins.vAliqProd
            };
        }
    }
}
