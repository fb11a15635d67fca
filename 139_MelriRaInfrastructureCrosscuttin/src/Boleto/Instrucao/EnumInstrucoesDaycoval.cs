/*
 * Names just three instructions: fine as 997, late interest as 998 and discount as 999. Each has a
 * DescricaoAttribute text with DDMMAA and R$ placeholders.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public enum EnumInstrucoesDaycoval
    {
        [DescricaoAttribute("Após DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [DescricaoAttribute("Após DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [DescricaoAttribute("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999,
    }
}
