namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Date layouts written by HelperDate.FormatarData; each name spells its pattern.
    /// </summary>
    public enum FormatoData
    {
        yyyy_MM_dd,
        DiaMesAno,
        DdMmAaaa,
        AaaaMmDd,
        ddmmaa,
        DiaMesAnoSemBarraAbreviado,
        MMdd,
        MmAaaa,
        Extenso,
        MesDiaAno,
        Ano,
        AaaaMm,
        /// <summary>
        /// The usual Brazilian date, dd/MM/yyyy, as DiaMesAno.
        /// </summary>
        Padrao,
        /// <summary>
        /// yyMMdd, the two-digit year first.
        /// </summary>
        AaMmDd,
        /// <summary>
        /// dd/MM/yy, DiaMesAno with a two-digit year.
        /// </summary>
        DiaMesAnoAbreviado,
        /// <summary>
        /// The instant in UTC as ISO 8601 writes it: yyyy-MM-ddTHH:mm:ssZ.
        /// </summary>
        Iso8601Utc
    }
}
