/*
 * Maps a COFINSST group to the separate PisCofinsStDto, copying the rate, amount, calculation
 * base, quantity base and per-unit rate (vAliqProd into ValorAliquota). No CST is set.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.T01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class CofinsStProjection
    {
        public static PisCofinsStDto ProjectedAsDto(this COFINSST cofins)
        {
            return new PisCofinsStDto
            {
                Percentual = cofins.pCOFINS,
                Valor = cofins.vCOFINS,
                ValorBaseCalculo = cofins.vBC,
                ValorAliquota = cofins.vAliqProd,
                QuantidadeBaseCalculo = cofins.qBCProd
            };
        }
    }
}
