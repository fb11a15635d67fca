/*
 * Places an operation as internal (1), interstate (2) or foreign (3). A default 0 matches no
 * member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorLocalDestinoOperacao
    {
        [Description("Operação interna")]
        OperacaoInterna = 1,
        [Description("Operação interestadual")]
        OperacaoInterestadual = 2,
        [Description("Operação com exterior")]
        OperacaoExterior = 3
    }
}
