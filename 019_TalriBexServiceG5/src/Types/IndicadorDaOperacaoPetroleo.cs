/*
 * Marks fuel or lubricant involvement with codes 0 to 2. Nenhum is -1, so a default field reads
 * SemEnvolverCombustivelOuLubrificante.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDaOperacaoPetroleo
    {
        SemEnvolverCombustivelOuLubrificante = 0,
        EnvolvendoCombustivelOuLubrificanteDerivadoDePetroleo = 1,
        EnvolvendoCombustivelOuLubrificanteNaoDerivadoDePetroleo = 2,
        Nenhum = -1
    }
}
