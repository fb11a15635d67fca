/*
 * Sale request that takes the electronic receipt DTO in its constructor and exposes it read-only,
 * next to the inherited session number.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatEnviarDadosVenda : SatNumeroSessao, ISatEnviarDadosVenda
    {
        public SatEnviarDadosVenda(CFeDto cFe)
        {
            CFe = cFe;
        }
        public CFeDto CFe { get; }
    }
}
