using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Braratro
{
    /// <summary>
    /// The factory for this brand pairs the shared Sat wrapper with the Braratro native bindings.
    /// </summary>
    public class Braratro : ISatMarcaFactory
    {
        public ISat CriarSat(string codigoAtivacao)
        {
            // The declarations are set after the activation code, and a fresh instance is created
            // on every call.
            return Sat.Criar().ComCodigoAtivacao(codigoAtivacao).ComSatDeclaracoes(BraratroDeclaracoes.Criar());
        }
    }
}
