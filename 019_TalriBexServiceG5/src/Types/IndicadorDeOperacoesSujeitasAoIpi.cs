/*
 * Says whether operations are subject to IPI. Sim is 0 and Nao is 1.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeOperacoesSujeitasAoIpi
    {
        Sim = 0,
        Nao = 1
    }
}
