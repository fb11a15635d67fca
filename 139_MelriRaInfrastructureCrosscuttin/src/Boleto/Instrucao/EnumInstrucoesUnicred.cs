/*
 * Gives Unicred boleto instruction codes, with protest after calendar days at 1 kept apart from
 * protest after business days at 2, each with a Descricao text.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public enum EnumInstrucoesUnicred
    {
        [Descricao("Protestar após XX dias corridos.")]
        ProtestarAposNDiasCorridos = 1,
        [Descricao("Protestar após XX dias úteis.")]
        ProtestarAposNDiasUteis = 2,
        [Descricao("Não Protestar.")]
        NaoProtestar = 3,
        /// <summary>
        /// Multa, JurosDeMora and Desconto reuse 997, 998 and 999.
        /// </summary>
        [Descricao("Após DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [Descricao("Após DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [Descricao("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999
    }
}
