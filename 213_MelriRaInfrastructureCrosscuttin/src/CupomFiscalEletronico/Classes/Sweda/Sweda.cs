/*
 * Builds an ISat from Sat.Criar, the caller's activation code and a new SwedaDeclaracoes, which
 * reads test settings again on each call.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Sweda
{
    public class Sweda : ISatMarcaFactory
    {
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat.Criar().ComCodigoAtivacao(codigoAtivacao).ComSatDeclaracoes(SwedaDeclaracoes.Criar());
        }
    }
}
