namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How a pending financial reconciliation was queued: from the instalment's payment (sent as a
    /// reconciliation) or switched to manual when the payment was reversed (sent as a reversal).
    /// </summary>
    public enum TipoConciliacaoFinanceira
    {
        BaseadaNaMovimentacao = 0,
        Manual = 1
    }
}
