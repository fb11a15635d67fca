using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// Values and descriptions match EnumInstrucoesSafra member for member. Codes 1 to 5 are this
    /// bank's own, and the day counts for 1, 2 and 4 come apart from the code.
    /// </summary>
    public enum EnumInstrucoesCaixa
    {
        [DescricaoAttribute("Protestar após XX dias corridos do vencimento.")]
        ProtestarAposNDiasCorridos = 1, //“01” = Protestar nº de dias corridos após vencimento.
        [DescricaoAttribute("Protestar após XX dias úteis do vencimento.")]
        ProtestarAposNDiasUteis = 2, //“02” = Protestar nº de dias úteis após vencimento.
        [DescricaoAttribute("Não protestar.")]
        NaoProtestar = 3, //“03” = Não Protestar
        [DescricaoAttribute("Baixar/Devolver após XX dias corridos do vencimento.")]
        BaixarDevolverAposNDias = 4, //“04” = Baixar após nº de dias corridos após vencimento.
        [DescricaoAttribute("Não baixar/devolver.")]
        NaoBaixarDevolver = 5, //“05” = Não Baixar/Não Devolver
        /// <summary>
        /// Multa, JurosDeMora and Desconto have these same values in every bank enum here.
        /// </summary>
        [DescricaoAttribute("Após DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [DescricaoAttribute("Após DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [DescricaoAttribute("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999,
    }
}
