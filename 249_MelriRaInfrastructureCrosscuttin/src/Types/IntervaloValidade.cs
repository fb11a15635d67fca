/*
 * Dias is 0 and therefore the default; the Descricao attributes carry the display words.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types
{
    public enum IntervaloValidade
    {
        [Descricao("Dias")]
        Dias = 0,
        [Descricao("Meses")]
        Meses = 1
    }
}
