namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// Time layouts written by HelperTime.FormatarHora.
    /// </summary>
    public enum FormatoHora
    {
        HHmmss,
        SomenteHora
    }
}
