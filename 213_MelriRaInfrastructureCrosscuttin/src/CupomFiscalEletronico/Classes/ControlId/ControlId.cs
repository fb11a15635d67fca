/*
 * Builds a SAT object for an activation code through the fluent Sat builder, attaching the
 * declarations that ControlIdDeclaracoes.Criar returns.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.ControlId
{
    public class ControlId : ISatMarcaFactory
    {
        public ISat CriarSat(string codigoAtivacao)
        {
            return Sat.Criar()
                .ComCodigoAtivacao(codigoAtivacao)
                .ComSatDeclaracoes(ControlIdDeclaracoes.Criar());
        }
    }
}
