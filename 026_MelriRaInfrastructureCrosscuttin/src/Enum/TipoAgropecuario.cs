namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of an agricultural document item.
    /// </summary>
    public enum TipoAgropecuario
    {
        Defensivo = 0
    }
}
