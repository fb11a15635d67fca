/*
 * EntradaAquisicao is 0 and SaidaPrestacao 1, without Descriptions.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeOperacaoSef2
    {
        EntradaAquisicao,
        SaidaPrestacao
    }
}
