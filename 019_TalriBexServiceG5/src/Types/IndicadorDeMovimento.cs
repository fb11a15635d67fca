/*
 * Marks a block as holding data (0) or holding none (1).
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDeMovimento
    {
        BlocoComDadosInformados = 0,
        BlocoSemDadosInformados = 1
    }
}
