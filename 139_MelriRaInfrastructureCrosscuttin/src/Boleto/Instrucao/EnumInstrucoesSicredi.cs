/*
 * Holds Sicredi boleto instruction codes with hand-set values and Descricao texts. The same name
 * can carry a different number per bank: NaoProtestar is 3 here but 7 in the Sicoob list.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public enum EnumInstrucoesSicredi
    {
        [Descricao("Protestar após XX dias corridos do vencimento.")]
        ProtestarDiasCorridos = 1,
        [Descricao("Não Protestar.")]
        NaoProtestar = 3,
        [Descricao("Negativação sem Protesto.")]
        NegativacaoSemProtesto = 8,
        [Descricao("Cancelamento protesto automático.")]
        CancelamentoProtestoAutomatico = 9,
        [Descricao("Baixar/Devolver.")]
        BaixarDevolver = 11,
        /// <summary>
        /// Values 997 to 999 match the Sicoob and Unicred lists.
        /// </summary>
        [Descricao("Após DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [Descricao("Após DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [Descricao("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999
    }
}
