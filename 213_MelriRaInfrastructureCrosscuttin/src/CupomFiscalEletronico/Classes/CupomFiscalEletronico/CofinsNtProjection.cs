/*
 * Maps a COFINSNT group to PisCofinsDto carrying only its CST. The rate, amount, base and quantity
 * fields keep their default values.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class CofinsNtProjection
    {
        public static PisCofinsDto ProjectedAsDto(this COFINSNT cofins)
        {
            return new PisCofinsDto
            {
                CST = cofins.CST
            };
        }
    }
}
