using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// Same members as EnumInstrucoesCredisis. For 99, a calendar-day count from 01 to 99 is given
    /// apart from the code and added to the due date.
    /// </summary>
    public enum EnumInstrucoesCresol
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
