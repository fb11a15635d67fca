/*
 * Lists protest, write-off, fine, interest and discount instructions with DescricaoAttribute
 * texts. Names and values match EnumInstrucoesCaixa one for one, yet the two are distinct types
 * that convert only through an explicit cast.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public enum EnumInstrucoesSafra
    {
        [DescricaoAttribute("Protestar após XX dias corridos do vencimento.")]
        ProtestarAposNDiasCorridos = 1,
        [DescricaoAttribute("Protestar após XX dias úteis do vencimento.")]
        ProtestarAposNDiasUteis = 2, 
        [DescricaoAttribute("Não protestar.")]
        NaoProtestar = 3,
        [DescricaoAttribute("Baixar/Devolver após XX dias corridos do vencimento.")]
        BaixarDevolverAposNDias= 4,
        [DescricaoAttribute("Não baixar/devolver.")]
        NaoBaixarDevolver = 5,
        /// <summary>
        /// Values 997 to 999 sit far above 1 to 5, leaving 6 to 996 unnamed.
        /// </summary>
        [DescricaoAttribute("Após DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [DescricaoAttribute("Após DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [DescricaoAttribute("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999,
    }
}
