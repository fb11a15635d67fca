/*
 * Maps a PISSN group to PisCofinsDto with only its CST, so all amounts stay zero. A null group
 * throws.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class PisSnProjection
    {
        public static PisCofinsDto ProjectedAsDto(this PISSN pis)
        {
            return new PisCofinsDto
            {
                CST = pis.CST,
            };
        }
    }
}
