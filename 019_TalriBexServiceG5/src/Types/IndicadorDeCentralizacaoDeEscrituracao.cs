/*
 * Tells whether an establishment keeps its own books (0), centralizes the books of others (1), or
 * has its books centralized (2).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeCentralizacaoDeEscrituracao
    {
        EstabelecimentoSemCentralizacaoDeEscrituracao = 0,
        EstabelecimentoCentralizadorDeEscrituracao = 1,
        EstabelecimentoComEscrituracaoCentralizada = 2
    }
}
