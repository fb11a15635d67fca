/*
 * Operation direction: entry 1 or exit 2, tagged with the one-letter descriptions E and S.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types
{
    public enum TipoOperacao
    {
        [DescricaoAttribute("E")]
        Entrada = 1, 
        
        [DescricaoAttribute("S")]
        Saida = 2
    }
}
