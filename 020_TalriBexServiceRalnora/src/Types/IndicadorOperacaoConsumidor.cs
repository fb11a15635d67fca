/*
 * Whether the operation is to a final consumer: 0 means no and 1 means yes.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public enum IndicadorOperacaoConsumidor
    {
        Nao = 0,
        ConsumidorFinal = 1
    }
}
