namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The freight terms of a quotation (CIF, FOB).
    /// </summary>
    public enum TipoFreteCotacao
    {
        CIF = 0,
        Fob = 1,
        Cif = CIF
    }
}
