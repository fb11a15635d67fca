/*
 * Records acceptance (0) or non-acceptance (1), labelled through Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IdentificacaoAceiteNaoAceite
    {
        [Description("Aceite")]
        Aceite,
        [Description("Não Aceite")]
        NaoAceite
    }
}
