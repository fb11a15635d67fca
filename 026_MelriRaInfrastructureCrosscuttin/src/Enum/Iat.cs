namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Rounding or truncation indicator (IAT) of an item's total in the fiscal printer.
    /// </summary>
    public enum Iat
    {
        Truncar,
        Arredondar
    }
}
