/*
 * Input for cancelling the last sale: a session number and a read-only cancellation document.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatCancelarUltimaVenda : ISatNumeroSessao
    {
        CFeCancDto CFeCanc { get; }
    }
}
