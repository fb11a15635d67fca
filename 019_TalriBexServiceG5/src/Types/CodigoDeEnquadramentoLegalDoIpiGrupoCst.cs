/*
 * IPI legal framework groups by CST: Imunidade, Suspensao, Isencao, Reducao, Outros, valued 0 to
 * 4.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum CodigoDeEnquadramentoLegalDoIpiGrupoCst
    {
        [Description("Imunidade")]
        Imunidade = 0,

        [Description("Suspensão")]
        Suspensao = 1,

        [Description("Isenção")]
        Isencao = 2,

        [Description("Redução")]
        Reducao = 3,

        [Description("Outros")]
        Outros = 4
    }
}
