namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The situation of a bank slip at the bank.
    /// </summary>
    public enum SituacaoBoleto
    {
        Liquidado = 0,
        Pago = 1,
        Registrado = 2,
        BaixadoCartorio = 3,
        PagamentoRecusado = 4,
        Baixado = 5,
        Pendente = 6,
        RemessaBaixa = 7,
        Remessa = 8,
        todos = 9,
        Todos = todos,
        AguardandoPagamento = 10,
        Emitido = 11,
        ProcessandoBaixa = 12,
        Processando = 13
    }
}
