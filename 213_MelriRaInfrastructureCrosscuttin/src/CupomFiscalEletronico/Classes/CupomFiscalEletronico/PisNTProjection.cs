/*
 * Maps a PISNT group to PisCofinsDto carrying only its CST, so every value field stays zero.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Q01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class PisNtProjection
    {
        public static PisCofinsDto ProjectedAsDto(this PISNT pis)
        {
            return new PisCofinsDto
            {
                CST = pis.CST
            };
        }
    }
}
