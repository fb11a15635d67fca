/*
 * Prescription kinds 1 to 5; NotificacaoReceitaA is 4 and B is 2, so value order is not letter
 * order.
 */
namespace TalriBex.Framework.Models.Enums.Sngpcs
{
    public enum TipoReceituario
    {
        ReceitaControleEspecial = 1,

        NotificacaoReceitaB = 2,

        NotificacaoReceitaEspecial = 3,

        NotificacaoReceitaA = 4,

        ReceitaAntimicrobiano = 5
    }
}
