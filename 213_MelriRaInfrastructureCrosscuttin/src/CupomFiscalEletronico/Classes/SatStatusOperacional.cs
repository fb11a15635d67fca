/*
 * Request for the operational-status query, carrying only the inherited, randomly generated
 * session number.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatStatusOperacional : SatNumeroSessao, ISatStatusOperacional
    {
    }
}
