/*
 * Which activation code is supplied: 1 for the regular one, 2 for the emergency one; there is no
 * zero member.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types
{
    public enum OpcaoCodigoAtivacaoSat
    {
        [DescricaoAttribute("Código de Ativação")] CodigoDeAtivacao = 1,
        [DescricaoAttribute("Código de Ativação de Emergência")]
        CodigoDeAtivacaoDeEmergencia = 2
    }
}
