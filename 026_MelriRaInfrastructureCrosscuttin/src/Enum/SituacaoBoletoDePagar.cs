namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// What a queued DePagar record asks the platform to do with its bank slip: settle it (paid),
    /// write it off (the instalment's account changed) or move its due date.
    /// </summary>
    public enum SituacaoBoletoDePagar
    {
        Pago = 0,
        Cancelado = 1,
        VencimentoAlterado = 2
    }
}
