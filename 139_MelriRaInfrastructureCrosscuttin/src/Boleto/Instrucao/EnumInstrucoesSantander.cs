using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Instrucao
{
    /// <summary>
    /// NaoProtestar has value 0, so default(EnumInstrucoesSantander) and any unassigned field of
    /// this type mean no protest. Codes 0 to 3 cover protest, 9 cancels protest, and 11 and 21
    /// govern return. All of these fit the two-character field, while 997 to 999 take three digits.
    /// </summary>
    public enum EnumInstrucoesSantander
    {
        // Descrição: O campo descrito abaixo é para informar uma ação a ser executada sobre o boleto.
        // Tamanho: 2 Caracteres
        // Posições: 109 a 110
        // Obrigatório: Não
        // *Caso não seja informado será assumida a instrução “Sem Instrução” não havendo edição no campo 44 (109 a 110) da leitura de retorno

        // TIPO PROTESTO
        [DescricaoAttribute("Não protestar.")]
        NaoProtestar = 00, // “0” = Não protestar.
        [DescricaoAttribute("Protestar após XX dias corridos do vencimento.")]
        ProtestarAposNDiasCorridos = 01, // “1” Protestar após “X” dias corridos do vencimento.
        [DescricaoAttribute("Protestar após XX dias úteis do vencimento.")]
        ProtestarAposNDiasUteis = 02, // “2” Protestar após “X” dias úteis do vencimento.
        [DescricaoAttribute("Utilizar perfil do cedente.")]
        UtilizarPerfilCedente = 03, // “3” Utilizar perfil do cedente.

        // TIPO CANCELAMENTO PROTESTO
        [DescricaoAttribute("Cancelamento de protesto automático.")]
        CancelamentoProtestoAutomatico = 09, // “9” Cancelamento de Protesto automático.

        // TIPO DEVOLUÇÃO
        [DescricaoAttribute("Baixar/Devolver.")]
        BaixarDevolver = 11, // “11” = Baixar/ Devolver.
        [DescricaoAttribute("Não Baixar/Não Devolver.")]
        NaoBaixarNaoDevolver = 21, // “21” = Não Baixar/ Não Devolver.

        // TIPO JUROS
        [DescricaoAttribute("Após DDMMAA cobrar multa de R$.")]
        Multa = 997,
        [DescricaoAttribute("Após DDMMAA cobrar juros de R$ por dia de atraso.")]
        JurosDeMora = 998,
        [DescricaoAttribute("Até DDMMAA, conceder desconto de R$.")]
        Desconto = 999,
    }
}
