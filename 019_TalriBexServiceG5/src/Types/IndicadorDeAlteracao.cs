/*
 * Marks a loss (0) or a gain (1), with Nenhum at -1.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeAlteracao
    {
        Perda = 0,
        Ganho = 1,
        Nenhum = -1
    }
}
