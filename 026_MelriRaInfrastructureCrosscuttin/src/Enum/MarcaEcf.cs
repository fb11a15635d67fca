namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Brand of a fiscal printer (ECF); each brand has its own driver in the Ecf library. The
    /// terminal's settings hold the brand by name.
    /// </summary>
    public enum MarcaEcf
    {
        NaoDefinido = 0,
        Bematech,
        Daruma,
        Epson,
        Elgin,
        Sweda,
        Zpm
    }
}
