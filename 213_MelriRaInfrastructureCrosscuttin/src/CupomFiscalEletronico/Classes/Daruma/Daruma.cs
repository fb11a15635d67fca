/*
 * Implements ISatMarcaFactory. Each CriarSat call runs Sat.Criar(), passes in the activation code
 * and a new DarumaDeclaracoes, and returns the result as ISat.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Daruma
{
    public class Daruma : ISatMarcaFactory
    {
        #region ISatMarcaFactory Members
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat
                .Criar()
                .ComCodigoAtivacao(codigoAtivacao)
                .ComSatDeclaracoes(DarumaDeclaracoes.Criar());
        }
        #endregion        
    }
}
