using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// Each member's value is this bank's own code, so renumbering changes the instruction. For
    /// protest codes 03 to 20 the code equals the business-day count: 10 means protest 10 business
    /// days after the due date. 42 and 43 break that pattern and mean return after 15 and 30 days.
    /// For 99, a calendar-day count from 01 to 99 is given apart from the code and added to the due
    /// date: due on the 10th with 5 days gives the 15th. 997 to 999 have three digits and sit
    /// outside the two-character field.
    /// </summary>
    public enum EnumInstrucoesBtg
    {
        // Descrição: O campo descrito abaixo é para informar uma ação a ser executada sobre o boleto.
        // Máximo: 2 Caracteres
        // Obrigatório: Não
        // *Caso não seja informado será assumida a execução D (Devolução / Baixa)

        // TIPO PROTESTO
        [DescricaoAttribute("Protestar 3 dias úteis após vencimento.")]
        ProtestarApos3DiasUteis = 03, // “03” = Protestar nº de dias úteis após vencimento.

        // CÓDIGO 04
        // DESCRIÇÃO PROTESTO 
        // REGRA: “04” = Protestar nº de dias úteis após vencimento.
        [DescricaoAttribute("Protestar 4 dias úteis após vencimento.")]
        ProtestarApos4DiasUteis = 04,

        // CÓDIGO 05
        // DESCRIÇÃO PROTESTO 
        // REGRA: “05” = Protestar nº de dias úteis após vencimento.
        [DescricaoAttribute("Protestar 5 dias úteis após vencimento.")]
        ProtestarApos5DiasUteis = 05,

        // CÓDIGO 07
        // DESCRIÇÃO PROTESTO 
        // REGRA: “07” = Não Protestar.
        [DescricaoAttribute("Não Protestar.")]
        NaoProtestar = 07,

        // CÓDIGO 08
        // DESCRIÇÃO PROTESTO 
        // REGRA: “08” = Negativação sem Protesto.
        [DescricaoAttribute("Negativação sem Protesto.")]
        NegativacaoSemProtesto = 08,

        // CÓDIGO 10
        // DESCRIÇÃO PROTESTO 
        // REGRA: “10” = Protestar nº de dias úteis após vencimento.
        [DescricaoAttribute("Protestar 10 dias úteis após vencimento.")]
        ProtestarApos10DiasUteis = 10,

        // CÓDIGO 15
        // DESCRIÇÃO PROTESTO 
        // REGRA: “15” = Protestar nº de dias úteis após vencimento.
        [DescricaoAttribute("Protestar 15 dias úteis após vencimento.")]
        ProtestarApos15DiasUteis = 15,

        // CÓDIGO 20
        // DESCRIÇÃO PROTESTO 
        // REGRA: “20” = Protestar nº de dias úteis após vencimento.
        [DescricaoAttribute("Protestar 20 dias úteis após vencimento.")]
        ProtestarApos20DiasUteis = 20,

        // CÓDIGO 42
        // DESCRIÇÃO PROTESTO 
        // REGRA: “42” = Devolver após 15 dias do vencimento.
        [DescricaoAttribute("Devolver após 15 dias vencido.")]
        DevolverApos15DiasVencido = 42,

        // CÓDIGO 43
        // DESCRIÇÃO PROTESTO 
        // REGRA: “43” = Devolver após 30 dias do vencimento.
        [DescricaoAttribute("Devolver após 30 dias vencido.")]
        DevolverApos30DiasVencido = 43,

        // CÓDIGO 99
        // DESCRIÇÃO PROTESTO 
        // REGRA: “BB” Número de dias corridos entre 01 e 99. Ao informar o número de dias, o prazo para protesto soma-se ao vencimento do título.
        [DescricaoAttribute("Protestar XX dias corridos após vencimento.")]
        ProtestarDiasCorridos = 99,

        // CÓDIGO 997
        // DESCRIÇÃO MULTA
        // REGRA: “997” = Após a data, cobrar multa de $.
        [DescricaoAttribute("A partir de DDMMAA cobrar multa de R$.")]
        Multa = 997,

        // CÓDIGO 998
        // DESCRIÇÃO JUROS DE MORA
        // REGRA: “998” = Após a data, cobrar juros de mora de $ ao dia.
        [DescricaoAttribute("A partir de DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,

        // CÓDIGO 999
        // DESCRIÇÃO DESCONTO
        // REGRA: “999” = Até a data, conceder desconto de $.
        [DescricaoAttribute("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999,
    }
}
