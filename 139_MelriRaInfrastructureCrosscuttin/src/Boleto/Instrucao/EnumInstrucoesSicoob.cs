/*
 * Lists Sicoob boleto instruction codes as an enum whose integer values are set by hand and are
 * not contiguous, each tagged with a Descricao text. Because the values are explicit, casting the
 * int 43 gives DevolverApos30DiasVencido. An int with no member, such as 2, still casts without
 * error but matches no name.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    public enum EnumInstrucoesSicoob
    {
        [Descricao("Cobrar juros.")]
        CobrarJuros = 1,
        [Descricao("Protestar 3 dias úteis após vencimento.")]
        ProtestarApos3DiasUteis = 3,
        [Descricao("Protestar 4 dias úteis após vencimento.")]
        ProtestarApos4DiasUteis = 4,
        [Descricao("Protestar 5 dias úteis após vencimento.")]
        ProtestarApos5DiasUteis = 5,
        [Descricao("Não Protestar.")]
        NaoProtestar = 7,
        [Descricao("Negativação sem Protesto.")]
        NegativacaoSemProtesto = 8,
        [Descricao("Protestar 10 dias úteis após vencimento.")]
        ProtestarApos10DiasUteis = 10,
        [Descricao("Protestar 15 dias úteis após vencimento.")]
        ProtestarApos15DiasUteis = 15,
        [Descricao("Protestar 20 dias úteis após vencimento.")]
        ProtestarApos20DiasUteis = 20,
        [Descricao("Devolver após 15 dias vencido.")]
        DevolverApos15DiasVencido = 42,
        [Descricao("Devolver após 30 dias vencido.")]
        DevolverApos30DiasVencido = 43,
        [Descricao("Protestar XX dias corridos após vencimento.")]
        ProtestarDiasCorridos = 99,
        [Descricao("A partir de DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [Descricao("A partir de DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [Descricao("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999
    }
}
