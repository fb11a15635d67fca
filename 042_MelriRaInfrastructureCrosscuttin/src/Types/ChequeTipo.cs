/*
 * Lists the supported brands with display descriptions; the explicit values are Indefinida 0,
 * Bematech 1 and Elgin 2.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Types
{
    public class ChequeTipo
    {
        public enum Marcas
        {
            [DescricaoAttribute("Indefinida")]
            Indefinida = 0,

            [DescricaoAttribute("Bematech")]
            Bematech = 1,

            [DescricaoAttribute("Elgin")]
            Elgin = 2

        }
    }
}
