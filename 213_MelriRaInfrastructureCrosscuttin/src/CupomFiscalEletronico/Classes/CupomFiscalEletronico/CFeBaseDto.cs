/*
 * Empty common base of CFeDto and CFeCancDto, declaring no members of its own.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Z01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class CFeBaseDto
    {
        public CFeBaseDto()
        {
        }
    }
}
