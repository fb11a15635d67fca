/*
 * Maps a rate-based COFINS group to PisCofinsDto, copying the rate, amount, calculation base and
 * CST. The quantity-based fields keep their defaults.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class CofinsAliqProjection
    {
        public static PisCofinsDto ProjectedAsDto(this COFINSAliq pis)
        {
            return new PisCofinsDto
            {
                Percentual = pis.pCOFINS,
                Valor = pis.vCOFINS,
                ValorBaseCalculo = pis.vBC,
                CST = pis.CST
            };
        }
    }
}
