/*
 * Special-situation indicator numbered 0 to 3; Normal is 0, so an unset field defaults to Normal.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types
{
    public enum IndicadorSituacaoEspecialOutrosEventos
    {
        [DescricaoAttribute("Normal")]
        Normal = 0,

        [DescricaoAttribute("Falecimento")]
        Falecimento = 1,

        [DescricaoAttribute("Espólio")]
        Espolio = 2,

        [DescricaoAttribute("Saída definitiva do País")]
        SaidaDefinitivaDoPais = 3
    }
}
