/*
 * Movement status with three distinct values, 0 to 2.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum SituacaoMovimentacao
    {
        Cancelado = 0,
        Concluido = 1,
        Cancelada = 2
    }
}
