/*
 * EntradaAquisicao is 0 and SaidaPrestacao 1, the same names and values as TipoDeOperacaoSef2.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeOperacao
    {
        EntradaAquisicao,
        SaidaPrestacao
    }
}
