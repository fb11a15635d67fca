/*
 * Request for unblocking the device; it adds no members to SatNumeroSessao.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatDesbloquearSat : SatNumeroSessao, ISatDesbloquearSat
    {
    }
}
