/*
 * Serving unit stored as 0 to 2, with Gramas as the default. The Descricao texts are full phrases,
 * not short symbols.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types
{
    public enum UnidadePorcao
    {
        [Descricao("Unidade da porção em gramas (g)")]
        Gramas = 0,
        [Descricao("Unidade em mililitros (ml)")]
        Mililitros = 1,
        [Descricao("Unidade em unidades (un)")]
        Unidades = 2
    }
}
