/*
 * Consumer operation flag: Nao is 0, ConsumidorFinal is 1 and NaoConsumidorFinal is 2.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum IndicadorOperacaoConsumidor
    {
        Nao,
        ConsumidorFinal,
        NaoConsumidorFinal = 2
    }
}
