/*
 * Therapeutic class; NaoInformado is 0, so an unset field defaults to it.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum ClasseTerapeutica
    {
        [Description("Não informado")]
        NaoInformado = 0,

        [Description("Antimicrobiano")]
        Antimicrobiano = 1,

        [Description("Sujeito a controle especial")]
        SujeitoAControleEspecial = 2
    }
}
