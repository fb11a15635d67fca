/*
 * SAT factory for this brand: builds an ISat through Sat's fluent builder with the activation code
 * and the CareDeclaracoes native-call bindings.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Care
{
    public class Care : ISatMarcaFactory
    {
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat.Criar()
            .ComCodigoAtivacao(codigoAtivacao)
            .ComSatDeclaracoes(CareDeclaracoes.Criar());
        }
    }
}
