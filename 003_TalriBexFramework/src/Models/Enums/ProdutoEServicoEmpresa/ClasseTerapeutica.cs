/*
 * Therapeutic classes 1 to 3 with labels; NaoInformado is 3, not 0, so the default matches no
 * member.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum ClasseTerapeutica
    {
        [Description("Antimicrobiano")]
        Antimicrobiano = 1,
        [Description("Sujeito a controle especial")]
        SujeitoAControleEspecial = 2,
        [Description("Não Informado")]
        NaoInformado = 3,
    }
}
