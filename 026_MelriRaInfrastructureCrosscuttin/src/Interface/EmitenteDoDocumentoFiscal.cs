/*
 * Who issued a fiscal document: own issue (0, text "P") or a third party (1, text "T").
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public enum EmitenteDoDocumentoFiscal
    {
        [Descricao("P")]
        EmissaoPropria = 0,
        [Descricao("T")]
        EmissaoDeTerceiros = 1
    }
}
