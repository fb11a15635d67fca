/*
 * Builds an ISat by chaining Sat.Criar with the caller's activation code and a NitereDeclaracoes
 * object as its native-call layer.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Nitere
{
    public class Nitere : ISatMarcaFactory
    {
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat.Criar().ComCodigoAtivacao(codigoAtivacao).ComSatDeclaracoes(NitereDeclaracoes.Criar());
        }
    }
}
