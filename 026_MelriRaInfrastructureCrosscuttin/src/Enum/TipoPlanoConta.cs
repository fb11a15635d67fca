namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of an account of the chart of accounts.
    /// </summary>
    public enum TipoPlanoConta
    {
        Despesa = 0,
        Receita = 1,
        Saida = 2
    }
}
