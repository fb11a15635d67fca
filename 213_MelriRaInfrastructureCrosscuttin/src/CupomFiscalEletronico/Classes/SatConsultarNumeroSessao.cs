/*
 * Request data for a session query: the activation code and the session number to look up,
 * alongside the inherited session number.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatConsultarNumeroSessao : SatNumeroSessao, ISatConsultarNumeroSessao
    {
        public string CodigoDeAtivacao { get; set; }
        public int NumeroSessaoConsultado { get; set; }
    }
}
