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
        ComSegundos,
        /// <summary>
        /// Other names the callers give HH:mm:ss.
        /// </summary>
        Hora = ComSegundos,
        Horas = ComSegundos
    }
}
