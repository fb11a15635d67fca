/*
 * Maps a PISST group to PisCofinsStDto with rate, amount, base, quantity base and per-unit value.
 * No CST is copied because the DTO has no such field.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.R01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class PisStProjection
    {
        public static PisCofinsStDto ProjectedAsDto(this PISST pis)
        {
            return new PisCofinsStDto
            {
                Percentual = pis.pPIS,
                Valor = pis.vPIS,
                ValorBaseCalculo = pis.vBC,
                ValorAliquota = pis.vAliqProd,
                QuantidadeBaseCalculo = pis.qBCProd
            };
        }
    }
}
