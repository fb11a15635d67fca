/*
 * Fraction of a household measure, stored as 0 to 5. The Descricao is the printed fraction, with
 * "-" for Zero; for example, Meio (3) reads "1/2".
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types
{
    public enum ParteDecimalMedidaCaseira
    {
        [Descricao("-")]
        Zero = 0,
        [Descricao("1/4")]
        UmQuarto = 1,
        [Descricao("1/3")]
        UmTerco = 2,
        [Descricao("1/2")]
        Meio = 3,
        [Descricao("2/3")]
        DoisTercos = 4,
        [Descricao("3/4")]
        TresQuartos = 5
    }
}
