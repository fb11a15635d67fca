/*
 * Reasons stored in QuebraContinuidadeEncerranteResponse, with explicit values 0 to 6 and
 * DescricaoAttribute labels. Indefinido is 0, so an unset field reads as it. ViradaDeMilhao
 * follows Outros at 6.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Types
{
    public enum MotivoDescontinuidade
    {
        [DescricaoAttribute("Indefinido")]
        Indefinido = 0,
        [DescricaoAttribute("Substituição da placa")]
        SubstituicaoDaPlaca = 1,
        [DescricaoAttribute("Queda de energia")]
        QuedaDeEnergia= 2,
        [DescricaoAttribute("Descarga atmosférica")]
        DescargaAtmosferica = 3,
        [DescricaoAttribute("Defeito na bomba")]
        DefeitoNaBomba = 4,
        [DescricaoAttribute("Outros")]
        Outros = 5,
        [DescricaoAttribute("Virada do milhão")]
        ViradaDeMilhao = 6
    }
}
