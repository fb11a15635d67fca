/*
 * Implements ISatMarcaFactory. Every CriarSat call starts from Sat.Criar(), adds the activation
 * code and a fresh DimepDeclaracoes, and hands back the result as ISat.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Dimep
{

    public class Dimep : ISatMarcaFactory
    {
        #region ISatMarcaFactory Members
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat
                .Criar()
                .ComCodigoAtivacao(codigoAtivacao)
                .ComSatDeclaracoes(DimepDeclaracoes.Criar());
        }
        #endregion
    }
}
