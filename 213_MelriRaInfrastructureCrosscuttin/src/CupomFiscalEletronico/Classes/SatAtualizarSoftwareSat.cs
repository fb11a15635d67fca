/*
 * Software-update request carrying only the inherited session number; Sat adds its own activation
 * code.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatAtualizarSoftwareSat : SatNumeroSessao, ISatAtualizarSoftwareSat
    {
    }
}
