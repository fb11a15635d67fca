/*
 * Input for sending a sale: a session number and the read-only sale document.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatEnviarDadosVenda : ISatNumeroSessao
    {
        CFeDto CFe { get; }
    }
}
