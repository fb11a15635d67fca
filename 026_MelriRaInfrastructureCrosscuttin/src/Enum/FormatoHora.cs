namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Time layouts written by HelperTime.FormatarHora.
    /// </summary>
    public enum FormatoHora
    {
        HHmmss,
        SomenteHora,
        HHmm,
        HorasMinutos,
        ComSegundos
    }
}
