using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// Members match EnumInstrucoesCresol in value and text. NaoProtestar is 3 here but 7 in
    /// EnumInstrucoesBtg, so a number cannot be carried from one bank to another.
    /// </summary>
    public enum EnumInstrucoesCredisis
    {
        [DescricaoAttribute("Não Protestar.")]
        NaoProtestar = 03, //“03” = Não Protestar
        [DescricaoAttribute("Protestar XX dias corridos após vencimento.")]
        ProtestarDiasCorridos = 99, //“BB” Número de dias corridos entre 01 e 99. Ao informar o número de dias, o prazo para protesto soma-se ao vencimento do título.
        [DescricaoAttribute("Após DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [DescricaoAttribute("Após DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [DescricaoAttribute("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999,
    }
}
