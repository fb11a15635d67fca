namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How the base of the deferred ICMS is calculated.
    /// </summary>
    public enum TipoBaseCalculoDiferimento
    {
        Percentual = 0,
        PorcentoBaseCalulo = 1
    }
}
