/*
 * Brand factory that builds a Sat from the given activation code and the Urano-specific
 * declarations, for use as SatFactory's type argument.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Urano
{
    public class Urano : ISatMarcaFactory
    {
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat.Criar()
                      .ComCodigoAtivacao(codigoAtivacao)
                      .ComSatDeclaracoes(UranoDeclaracoes.Criar());
        }
    }
}
