/*
 * Marks the Lmc book as having content (0) or being empty (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeConteudoLmc
    {
        LivroComConteudo = 0,
        LivroSemConteudo = 1
    }
}
