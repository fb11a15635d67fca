/*
 * Builds an ISat from Sat.Criar, the caller's activation code and a new, stateless
 * TancaDeclaracoes created on each call.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Tanca
{
    public class Tanca : ISatMarcaFactory
    {
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat.Criar().ComCodigoAtivacao(codigoAtivacao).ComSatDeclaracoes(TancaDeclaracoes.Criar());
        }
    }
}
