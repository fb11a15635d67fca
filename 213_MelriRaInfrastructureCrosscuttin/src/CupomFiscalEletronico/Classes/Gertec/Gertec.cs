/*
 * Builds an ISat by passing the given activation code and this brand's native-call declarations to
 * the shared Sat builder.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Gertec
{
    public class Gertec : ISatMarcaFactory
    {
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat.Criar().ComCodigoAtivacao(codigoAtivacao).ComSatDeclaracoes(GertecDeclaracoes.Criar());
        }
    }
}
