namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of a card payment: credit or debit.
    /// </summary>
    public enum TipoCartao
    {
        Credito = 0,
        Debito = 1
    }
}
