namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// IND_PGTO of a fiscal document: 0 cash, 1 on credit, 2 others; a file that has a code of its
    /// own for no payment writes it for SemPagamento.
    /// </summary>
    public enum IndicadorFormaPagamento
    {
        AVista = 0,
        APrazo = 1,
        SemPagamento = 2
    }
}
