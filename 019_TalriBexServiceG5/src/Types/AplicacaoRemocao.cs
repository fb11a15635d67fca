/*
 * Two-way choice between Aplicacao (0) and Remocao (1), without display texts.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum AplicacaoRemocao
    {
        Aplicacao = 0,
        Remocao = 1
    }
}
