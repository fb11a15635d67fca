/*
 * Version codes whose Descricao is a three-digit text; each underlying value is one less, e.g.
 * Versao003 is 2 with "003".
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types
{
    public enum Versao
    {
        [Descricao("001")]
        Versao001 = 0,
        [Descricao("002")]
        Versao002 = 1,
        [Descricao("003")]
        Versao003 = 2,
        [Descricao("004")]
        Versao004 = 3,
        [Descricao("005")]
        Versao005 = 4,
        [Descricao("006")]
        Versao006 = 5
    }
}
