namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How a CT-e is invoiced.
    /// </summary>
    public enum TipoFaturamentoCte
    {
        Normal = 0,
        CentroCusto = 1
    }
}
