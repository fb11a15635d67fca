/*
 * Maps a COFINSSN group to PisCofinsDto with only the CST filled. The other fields of the DTO keep
 * their default values.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.S01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class CofinsSnProjection
    {
        public static PisCofinsDto ProjectedAsDto(this COFINSSN cofins)
        {
            return new PisCofinsDto
            {
                CST = cofins.CST
            };
        }
    }
}
