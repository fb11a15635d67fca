/*
 * Implements ISatMarcaFactory. Each CriarSat call yields an ISat from Sat's fluent chain, built
 * with the given activation code and a fresh ElginDeclaracoes instance.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Elgin
{
    public class Elgin : ISatMarcaFactory
    {
        #region ISatMarcaFactory Members
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat
                .Criar()
                .ComCodigoAtivacao(codigoAtivacao)
                .ComSatDeclaracoes(ElginDeclaracoes.Criar());
        }
        #endregion        
    }
}
