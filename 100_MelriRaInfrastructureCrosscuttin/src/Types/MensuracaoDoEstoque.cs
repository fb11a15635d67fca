/*
 * Signs a stock measure as + for Positivo or - for Negativo, with Positivo as 0.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum MensuracaoDoEstoque
    {
        [Descricao("+")]
        Positivo = 0,
        [Descricao("-")]
        Negativo = 1,
    }
}
