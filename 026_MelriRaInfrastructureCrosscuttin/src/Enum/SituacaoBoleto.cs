using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Where a bank slip stands: issued, sent in a remittance file, registered by the bank, paid,
    /// written off, or refused. The bank's return files move a slip between them.
    /// </summary>
    public enum SituacaoBoleto
    {
        [Descricao("Pendente")]
        Pendente = 0,
        [Descricao("Emitido")]
        Emitido,
        [Descricao("Remessa")]
        Remessa,
        [Descricao("Remessa de baixa")]
        RemessaBaixa,
        [Descricao("Processando")]
        Processando,
        [Descricao("Processando baixa")]
        ProcessandoBaixa,
        [Descricao("Registrado")]
        Registrado,
        [Descricao("Aguardando pagamento")]
        AguardandoPagamento,
        [Descricao("Pago")]
        Pago,
        [Descricao("Liquidado")]
        Liquidado,
        [Descricao("Baixado")]
        Baixado,
        [Descricao("Baixado em cartório")]
        BaixadoCartorio,
        [Descricao("Pagamento recusado")]
        PagamentoRecusado
    }
}
