/*
 * Gives the purpose of a fiscal note, numbered 1 to 4. A default value of 0 matches no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum FinalidadeNota
    {
        [Description("Normal")]
        Normal = 1,
        [Description("Complementar")]
        Complementar = 2,
        [Description("Ajuste/Estorno")]
        AjusteEstorno = 3,
        [Description("Devolução/Retorno")]
        DevolucaoRetorno = 4
    }
}
